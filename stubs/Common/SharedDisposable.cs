// Stands in for the maker's cache library (Rendario.Common.Cache), which no registry serves.
using System;

namespace Rendario.Common.Cache
{
    /// <summary>
    /// Owns a resource that several users share; the resource is disposed once its owner and every
    /// reference handed out are disposed.
    /// </summary>
    public class SharedDisposable<T> : IDisposable where T : IDisposable
    {
        private int holders = 1;
        private bool disposed;

        public SharedDisposable(T resource)
        {
            Resource = resource;
        }

        public T Resource { get; }

        public Reference<T> AddReference()
        {
            holders++;
            return new Reference<T>(this);
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Release();
        }

        internal void Release()
        {
            if (--holders == 0) Resource.Dispose();
        }
    }

    /// <summary>
    /// One user's hold on a shared resource; disposing it gives the hold back.
    /// </summary>
    public class Reference<T> : IDisposable where T : IDisposable
    {
        private SharedDisposable<T> owner;

        internal Reference(SharedDisposable<T> owner)
        {
            this.owner = owner;
            Resource = owner.Resource;
        }

        public T Resource { get; }

        public void Dispose()
        {
            owner?.Release();
            owner = null;
        }
    }
}
