/*
 * Wraps a Stack<T> and raises CollectionChanged with Add or Remove at index 0 after each Push and
 * Pop, so a bound view follows the top; Peek, Count and enumeration raise nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace KwlInbetriebnahme.Generic
{
    /// <summary>
    /// Stack that announces every push and pop. Enumeration starts at the top, so First() is the
    /// element pushed last.
    /// </summary>
    public class ObservableStack<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        private readonly Stack<T> _stack = new Stack<T>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count
        {
            get { return _stack.Count; }
        }

        public void Push(T item)
        {
            _stack.Push(item);
            // Index 0 matches the enumeration order, where the new element is the first one
            // enumerated.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, 0));
        }

        public T Pop()
        {
            T item = _stack.Pop();
            // On an empty stack Stack<T>.Pop throws InvalidOperationException, so no event is
            // raised.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, 0));
            return item;
        }

        public T Peek()
        {
            return _stack.Peek();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _stack.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The local copy keeps a handler removed between check and call from causing a null
            // reference.
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
