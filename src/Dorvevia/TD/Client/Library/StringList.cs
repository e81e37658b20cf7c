using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dorvevia.TD.Client.Library {
    /// <summary>
    /// A list of strings that reads and writes itself as one text joined by Delimiter, kept in
    /// ordinal order while Sorted, and raising ListChanged on each edit unless suspended.
    /// </summary>
    public class StringList: Collection<string> {
        private bool m_sorted;
        private int m_suspendCount;

        public char Delimiter { get; set; } = ',';

        public event ListChangedEventHandler ListChanged;

        public bool Sorted {
            get { return m_sorted; }
            set {
                m_sorted = value;
                if (m_sorted) {
                    ((List<string>)Items).Sort(StringComparer.Ordinal);
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                }
            }
        }

        /// <summary>
        /// The items joined by Delimiter; setting it replaces the items with the text's non-empty
        /// parts and raises one Reset.
        /// </summary>
        public string Text {
            get { return string.Join(Delimiter, this); }
            set {
                SuspendListChangedEvents();
                try {
                    Clear();
                    foreach (string item in (value ?? string.Empty).Split(Delimiter, StringSplitOptions.RemoveEmptyEntries)) {
                        Add(item);
                    }
                } finally {
                    ResumeListChangedEvents(true);
                }
            }
        }

        public void SuspendListChangedEvents() {
            m_suspendCount++;
        }

        /// <param name="raiseReset">Whether to raise a Reset once events are no longer suspended.</param>
        public void ResumeListChangedEvents(bool raiseReset) {
            m_suspendCount--;
            if (raiseReset) {
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        protected virtual void OnListChanged(ListChangedEventArgs args) {
            if (m_suspendCount == 0 && ListChanged != null) {
                ListChanged(this, args);
            }
        }

        /// <summary>
        /// While Sorted, an item goes to its sorted place whatever the index asked.
        /// </summary>
        protected override void InsertItem(int index, string item) {
            if (m_sorted) {
                index = 0;
                while (index < Count && string.CompareOrdinal(this[index], item) <= 0) {
                    index++;
                }
            }
            base.InsertItem(index, item);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        protected override void RemoveItem(int index) {
            base.RemoveItem(index);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void SetItem(int index, string item) {
            if (m_sorted) {
                base.RemoveItem(index);
                InsertItem(index, item);
                return;
            }
            base.SetItem(index, item);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        protected override void ClearItems() {
            base.ClearItems();
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
