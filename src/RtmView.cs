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
    public void SetViewId(byte id)
    {
        viewId = id;

        귤.긷.궼().귤(this);
    }

    public byte GetViewId()
    {
        return viewId;
    }

    public void AddSyncListener(귤.긋 listener)
    {
        onSyncReceived += listener;
    }

    public void RemoveSyncListener(귤.긋 listener)
    {
        onSyncReceived -= listener;
    }

    public void SetLoadData(귤.귚 value)
    {
        loadData = value;
    }

    public 귤.귚 GetLoadData()
    {
        return loadData;
    }
    
    /// <summary>
    /// Listeners can unsubscribe on destroy, so the delegate may be null here.
    /// </summary>
    public void DispatchSync(bool reliable, string sender, 귤.귿 message)
    {
        if (null != onSyncReceived)
        {            
            onSyncReceived(reliable, sender, message);
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// The view id is attached to every send so receivers can route the data to the matching view.
    /// </summary>
    public void Send(귤.긑 data)
    {
        귤.긷.궼().귤(false, data, GetViewId());
    }
}
