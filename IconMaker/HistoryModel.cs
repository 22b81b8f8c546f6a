/*
 * Per-layer undo and redo of pixel edits on one WriteableBitmap, kept as two stacks of pixel
 * records. AddTrace pushes a record of the colours that were present before an edit and empties
 * the redo stack. Undo and redo each pop a record, save the bitmap's current colours at those
 * points into a mirror record on the opposite stack, then write the popped colours back, so every
 * step can be reversed. IsHaveTrace and IsHaveRedoTrace notifications let bound undo and redo
 * controls update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IconMaker
{
    public class HistoryModel: NotifyProperty
    {
        /// <summary>
        /// Records are SinglePixelStore or MultiplePixelStore; undo and redo cast anything that is
        /// not the first to the second.
        /// </summary>
        private Stack<IPixelStoreModel> Stack { get; set; }
        private Stack<IPixelStoreModel> StackRedo { get; set; }
        private WriteableBitmap Bitmap;
        public HistoryModel(WriteableBitmap _bitmap)
        {
            this.Bitmap = _bitmap;
            Stack = new Stack<IPixelStoreModel>();
            StackRedo = new Stack<IPixelStoreModel>();
        }

        public void AddTrace(IPixelStoreModel store)
        {
            Stack.Push(store);
            OnPropertyChanged("IsHaveTrace");
            // Every recorded edit marks the document unsaved.
            Helpers.IsSaveRequire = true;
            //clear stackRedo (don't allow  redo after making change in stack)
            StackRedo.Clear();
            OnPropertyChanged("IsHaveRedoTrace");
        }

        public void BackupTrace()
        {
            if(this.IsHaveTrace)
            {
                IPixelStoreModel obj = this.Stack.Pop();
                if (obj is SinglePixelStore)
                {
                    SinglePixelStore store = (SinglePixelStore)obj;
                    // Read before writing: the current colour becomes the redo record, then the
                    // stored colour is restored.
                    Color color = this.Bitmap.GetPixel((int)store.Point.X, (int)store.Point.Y);
                    this.StackRedo.Push(new SinglePixelStore(color, store.Point));
                    this.Bitmap.SetPixel((int)store.Point.X, (int)store.Point.Y, store.Color);
                }
                else
            {
                    MultiplePixelStore multiStore = (MultiplePixelStore)obj;
                    multiStore.Items.Reverse();
                    MultiplePixelStore replacedStore = new MultiplePixelStore() {
                        Items = new List<SinglePixelStore>(multiStore.Items.Count)
                    };
                    // Each point's current colour is captured just before it is overwritten, so
                    // the redo record mirrors this step point by point.
                    foreach (SinglePixelStore store in multiStore.Items)
                    {
                        Color color = this.Bitmap.GetPixel((int)store.Point.X, (int)store.Point.Y);
                        replacedStore.Items.Add(new SinglePixelStore(color, store.Point));
                        this.Bitmap.SetPixel((int)store.Point.X, (int)store.Point.Y, store.Color);
                    }
                    this.StackRedo.Push(replacedStore);
                }
            }
            // Notifications are raised even when there was nothing to undo.
            OnPropertyChanged("IsHaveTrace");
            OnPropertyChanged("IsHaveRedoTrace");
        }

        /// <summary>
        /// Mirror of BackupTrace with the stacks swapped; the record pushed to the undo stack lets
        /// the redo itself be undone.
        /// </summary>
        public void RedoTrace()
        {
            if (this.IsHaveRedoTrace)
            {
                IPixelStoreModel obj = this.StackRedo.Pop();
                if (obj is SinglePixelStore)
                {
                    SinglePixelStore store = (SinglePixelStore)obj;
                    Color color = this.Bitmap.GetPixel((int)store.Point.X, (int)store.Point.Y);
                    Stack.Push(new SinglePixelStore(color, store.Point));
                    this.Bitmap.SetPixel((int)store.Point.X, (int)store.Point.Y, store.Color);
                }
                else
                {
                    MultiplePixelStore multiStore = (MultiplePixelStore)obj;
                    multiStore.Items.Reverse();
                    MultiplePixelStore replacedStore = new MultiplePixelStore()
                    {
                        Items = new List<SinglePixelStore>(multiStore.Items.Count)
                    };
                    foreach (SinglePixelStore store in multiStore.Items)
                    {
                        Color color = this.Bitmap.GetPixel((int)store.Point.X, (int)store.Point.Y);
                        replacedStore.Items.Add(new SinglePixelStore(color, store.Point));
                        this.Bitmap.SetPixel((int)store.Point.X, (int)store.Point.Y, store.Color);
                    }
                    Stack.Push(replacedStore);
                }
            }
            OnPropertyChanged("IsHaveTrace");
            OnPropertyChanged("IsHaveRedoTrace");
        }

        public void Reset()
        {
            // Only the undo stack is cleared; redo records stay and no change notification is
            // raised.
            Stack.Clear();
        }
        public bool IsHaveTrace
        {
            get
            {
                return Stack.Count > 0;
            }
        }

        public bool IsHaveRedoTrace
        {
            get
            {
                return StackRedo.Count > 0;
            }
        }
        /// <summary>
        /// Removes the newest undo record and returns its pixels as a flat list without touching
        /// the bitmap or the redo stack. Stack.Pop throws InvalidOperationException on an empty
        /// stack, so IsHaveTrace must be true first.
        /// </summary>
        public IList<SinglePixelStore> ReleaseLast()
        {
            List<SinglePixelStore> list = new List<SinglePixelStore>();
            var last = Stack.Pop();
            if (last is SinglePixelStore)
            {
                list.Add((SinglePixelStore)last);
            }
            else
            {
                list = ((MultiplePixelStore)last).Items.ToList();
            }
            return list;
        }
    }

}
