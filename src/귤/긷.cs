using System.Collections.Generic;
using GameCore;

namespace 귤
{
    /// <summary>
    /// The registry of RtmViews by view id: sends their syncs through NetworkSession's client and
    /// hands each received one to the view of its id.
    /// </summary>
    public class 긷
    {
        static 긷 instance;

        Dictionary<byte, RtmView> views = new Dictionary<byte, RtmView>();

        static public 긷 궼()
        {
            if (null == instance)
            {
                instance = new 긷();
            }
            return instance;
        }

        public void 귤(RtmView view)
        {
            views[view.GetViewId()] = view;
        }

        public void 귤(bool reliable, 긑 data, byte viewId)
        {
            NetworkSession.GetClient().귤(reliable, data, viewId);
        }

        public void Dispatch(bool reliable, string sender, 귿 message, byte viewId)
        {
            RtmView view;
            if (views.TryGetValue(viewId, out view))
            {
                view.DispatchSync(reliable, sender, message);
            }
        }
    }
}
