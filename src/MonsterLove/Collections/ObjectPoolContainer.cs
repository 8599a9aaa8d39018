namespace MonsterLove.Collections
{
    /// <summary>
    /// Holds one pooled item plus an in-use flag. Consume and Release only flip the flag; Item
    /// keeps its value after release.
    /// </summary>
    public class ObjectPoolContainer<T>
    {
        /// <summary>
        /// Gets a value indicating whether this instance is used.
        /// </summary>
        /// <value><c>true</c> if this instance is used; otherwise, <c>false</c>.</value>
        public bool Used { get; private set; }

        /// <summary>
        /// Consume this instance.
        /// </summary>
        public void Consume()
        {
            Used = true;
        }

        private T item;

        public T Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        /// <summary>
        /// Release this instance.
        /// </summary>
        public void Release()
        {
            Used = false;
        }
    }  
}
