namespace 귤
{
    /// <summary>
    /// A peer of the match, under the id the multiplayer service gives it.
    /// </summary>
    public class 귚
    {
        public readonly string id;
        readonly bool isLocal;

        public 귚(string id, bool isLocal)
        {
            this.id = id;
            this.isLocal = isLocal;
        }

        /// <summary>
        /// True for this device's own peer.
        /// </summary>
        public bool 금()
        {
            return isLocal;
        }
    }
}
