/*
 * Two bounded pools that reuse released instances instead of creating new ones. Released items sit
 * in a stack of up to 1024 slots; GetItem hands back the most recently released one and calls the
 * factory only when the stack is empty. The second variant takes an argument: new items receive it
 * through the factory, reused ones through the reinitialize callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class ObjectPool<T> where T : class
    {
        private const int MaxSize = 1024;

        private T[] _availableItems = new T[MaxSize];

        private Func<T> _factoryMethod;

        int _freeIndex;

        public ObjectPool(Func<T> factoryMethod)
        {
            _factoryMethod = factoryMethod;
        }

        public T GetItem()
        {
            if (_freeIndex == 0)
                return _factoryMethod();

            var pooled = _availableItems[--_freeIndex];

            return pooled;
        }

        public void OnItemReleased(T item)
        {
            // When all 1024 slots are full the item is dropped and left to the garbage collector.
            if (_freeIndex == MaxSize)
                return;

            // Releases are not checked, so an item released twice fills two slots and can be
            // handed out twice.
            _availableItems[_freeIndex++] = item;
        }
    }

    internal class ObjectPool<T,TArg> where T : class
    {
        private const int MaxSize = 1024;

        private T[] _availableItems = new T[MaxSize];

        private Func<TArg, T> _factoryMethod;
        private Action<T, TArg> _reInitializeMethod;

        int _freeIndex;

        public ObjectPool(Func<TArg, T> factoryMethod, Action<T, TArg> reInitializeMethod)
        {
            _factoryMethod = factoryMethod;
            _reInitializeMethod = reInitializeMethod;
        }

        public T GetItem(TArg argument)
        {
            if (_freeIndex == 0)
                return _factoryMethod(argument);

            var pooled = _availableItems[--_freeIndex];

            _reInitializeMethod(pooled, argument);

            return pooled;
        }

        public void OnItemReleased(T item)
        {
            if (_freeIndex == MaxSize)
                return;

            _availableItems[_freeIndex++] = item;
        }
    }
}
