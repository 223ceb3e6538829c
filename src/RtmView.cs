using UnityEngine;
using 귤;

public class RtmView : MonoBehaviour
{
    public enum EnRtmViewType
    {
        NONE = 0,
        MAX = 255,
    }

    byte viewId;
    귤.긋 onSyncReceived;

    귤.귚 loadData = null;

    void Start ()
    {
    }

    /// <summary>
    /// Registers the view elsewhere whenever its id is set, so the id must be set before that
    /// registration uses it.
    /// </summary>
    public void SetViewId(byte a)
    {
        viewId = a;

        귤.긷.궼().귤(this);
    }

    public byte GetViewId()
    {
        return viewId;
    }

    public void AddSyncListener(귤.긋 a)
    {
        onSyncReceived += a;
    }

    public void RemoveSyncListener(귤.긋 a)
    {
        onSyncReceived -= a;
    }

    public void SetLoadData(귤.귚 a)
    {
        loadData = a;
    }

    public 귤.귚 GetLoadData()
    {
        return loadData;
    }
    
    /// <summary>
    /// Listeners can unsubscribe on destroy, so the delegate may be null here.
    /// </summary>
    public void DispatchSync(bool a, string b, 귤.귿 c)
    {
        if (null != onSyncReceived)
        {            
            onSyncReceived(a, b, c);
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// The view id is attached to every send so receivers can route the data to the matching view.
    /// </summary>
    public void Send(귤.긑 a)
    {
        귤.긷.궼().귤(false, a, GetViewId());
    }
}
