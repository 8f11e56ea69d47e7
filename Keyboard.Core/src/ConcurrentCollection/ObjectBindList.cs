/*
 * Extends BindingList<T> with plain delegate callbacks for insert, remove, replace and clear,
 * which run alongside the base list's own ListChanged notifications. Insert callbacks run after
 * the item is in the list. Remove and replace callbacks run before the base change, so handlers
 * still see the old item at its index. PauseFireCurdEvent and ResetFireCurdEvent toggle a shared
 * flag that silences the insert, remove and replace callbacks; the clear callback ignores that
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Keyboard.Core.ConcurrentCollection
{
    /// <summary>
    /// 支持动态的绑定列表
    /// </summary>
    public class ObjectBindList<T> : BindingList<T>
    {
        #region 增删改事件

        /// <summary>
        /// 删除一个Item后  参数： 索引、 Item
        /// </summary>
        public Action<int, T> DeleteItemHandler;

        public bool SupportFireCurdEvent { get; private set; } = true;

        /// <summary>
        /// 值修改后 参数: 索引、旧值、新值  
        /// </summary>
        public Action<int, T, T> SetItemHandler;

        /// <summary>
        /// 添加行后 参数:索引、新值  
        /// </summary>
        public Action<int, T> InsertItemHandler;

        /// <summary>
        /// 清空所有Item后 参数：旧值列表
        /// </summary>
        public Action<IList<T>> ClearItemHandler;

        #endregion

        private readonly object _locker = new object();

        public ObjectBindList()
        {
        }

        public ObjectBindList(IList<T> list) : base(list)
        {
        }

        public void PauseFireCurdEvent()
        {
            SupportFireCurdEvent = false;
        }

        public void ResetFireCurdEvent()
        {
            SupportFireCurdEvent = true;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (SupportFireCurdEvent) InsertItemHandler?.Invoke(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this.Items[index];
            // Null items are skipped, so removing a null entry raises no DeleteItemHandler call
            // even while events are on; the same null check on the old value applies to
            // SetItemHandler below.
            if (item != null && SupportFireCurdEvent)
                DeleteItemHandler?.Invoke(index, item);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this.Items[index];
            if (oldItem != null && SupportFireCurdEvent)
            {
                SetItemHandler?.Invoke(index, oldItem, item);
            }

            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            // Handlers receive the live Items list before it is emptied, so a reference kept after
            // the callback returns shows an empty list.
            ClearItemHandler?.Invoke(this.Items);
            base.ClearItems();
        }
    }


    public class BindListSetItemArgs : EventArgs
    {
        public object OldItem { get; set; }
        public object NewItem { get; set; }
        public int Index { get; set; }
    }
}
