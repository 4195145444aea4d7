/*
 * Store item view whose removal goes through a BaseObjectDestroyMethod component on the same
 * object rather than direct destruction. When that component raises its destroy event, the
 * subclass's OnDestroy runs.
 */
using peldador.NewToyWars.Destroyer;
using peldador.NewToyWars.Store;
using UnityEngine;

namespace peldador.MedievalToyWars.Store
{
    public abstract class BasePoolableStoreItemView<TStoreItem> : BaseStoreItemView<TStoreItem>
        where TStoreItem : IStoreItem
    {
        private BaseObjectDestroyMethod mObjectDestroyMethod;

        protected abstract void OnDestroy();

        /// <summary>
        /// Subclasses that override Awake must call this, or Remove has no component to use and
        /// OnDestroy is never hooked up.
        /// </summary>
        protected virtual void Awake()
        {
            mObjectDestroyMethod = GetComponent<BaseObjectDestroyMethod>();
            mObjectDestroyMethod.OnDestroy += OnDestroyWithDestroyer;
        }

        private void OnDestroyWithDestroyer(BaseObjectDestroyMethod destroyMethod)
        {
            OnDestroy();
        }

        public override void Remove()
        {
            mObjectDestroyMethod.Destroy();
        }
    }
}
