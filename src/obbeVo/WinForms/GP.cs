using System;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;

namespace obbeVo.WinForms
{
    /// <summary>
    /// Static progress hub shared by every Block. A status TextBox and ProgressBar are used when
    /// present and visible, otherwise the floating popup is used instead.
    /// </summary>
    public class GP
    {
        public class Identifier
        {
            public string Name;

            public Identifier(string Name)
            {
                this.Name = Name;
            }
        }

        static TextBox TextBox;
        static ProgressBar ProgressBar;
        static FloatingProgressPopUp Floating;
        static Timer ClearStatusTimer;
        static Block _current;
        // How many unwanted blocks are open; while any is, blocks opened inside it are unwanted too.
        static int _unwanted;


        public static void SetTextBox(TextBox TextBox)
        {
            GP.TextBox = TextBox;
        }

        public static void SetProgressBar(ProgressBar ProgressBar)
        {
            GP.ProgressBar = ProgressBar;
        }

        public static void SetFloating(FloatingProgressPopUp Floating)
        {
            GP.Floating = Floating;
        }

        public static void SetClearStatusTimer(Timer Timer)
        {
            GP.ClearStatusTimer = Timer;
            // Each call adds another Tick handler, so this should be called once per timer.
            GP.ClearStatusTimer.Tick += new EventHandler(TimerHandler);
        }

        public static void TimerHandler(object Sender, EventArgs e)
        {
            // The first tick after Complete sets Interval to 1. That tick only stretches the
            // interval to 3000 ms, so the status text is cleared on the following tick, about
            // three seconds later.
            if (ClearStatusTimer.Interval == 1)
            {
                ClearStatusTimer.Interval = 3000;
            }
            else
            {
                ClearStatusTimer.Enabled = false;

                if (TextBox != null && !TextBox.IsDisposed)
                {
                    TextBox.Text = "";
                }

                if (ProgressBar != null && !ProgressBar.IsDisposed)
                {
                    ProgressBar.Value = 0;
                }
            }
        }
        public static void Inc()
        {
            if (_current != null)
            {
                _current.Increment();
            }
        }
        public static string Message
        {
            set
            {
                // An empty message is ignored, so clearing the text is left to the timer handler.
                if (value != "")
                {
                    if (TextBox == null)
                    {
                        if (Floating != null)
                        {
                            Floating.Caption = value;
                        }
                    }
                    else if (TextBox.IsDisposed || !TextBox.Visible)
                    {
                        if (Floating != null)
                        {
                            Floating.Caption = value;
                        }
                    }
                    else
                    {
                        TextBox.Text = value;
                    }
                }
            }
        }
        public static decimal ProgressPercentage
        {
            get
            {
                // This reads the active block and throws a NullReferenceException when no block is
                // active.
                return GP._current.Value;
            }
            set
            {
                // Values are clamped to 0..100 before reaching the control, so ProgressBar.Value
                // never gets an out-of-range value. For example, 112.5 becomes 100.
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 100)
                {
                    value = 100;
                }

                if (ProgressBar == null)
                {
                    if (Floating != null)
                    {
                        // The cast truncates, so 99.9 shows as 99.
                        Floating.Progress = (int)value;
                    }
                }
                else if (ProgressBar.IsDisposed || !ProgressBar.Visible)
                {
                    if (Floating != null)
                    {
                        Floating.Progress = (int)value;
                    }
                }
                else
                {
                    ProgressBar.Value = (int)value;
                }
            }
        }

        //Creates a block for work to occur within.  Uses the idea that the block will be the progress total so in the outer
        //block that provides the caption and progress bar while an inner block does the actual work.
        public class Block: IDisposable
        {
            Identifier _ID;
            /// <summary>
            /// A value of -1 means "not started"; the first ProgressPercentage = 0 in Start
            /// replaces it.
            /// </summary>
            decimal _value = -1;
            decimal _range = 100;
            /// <summary>
            /// -1 marks a block with no base progress yet. IncrementFromChild takes its current
            /// progress as the base the first time a child reports.
            /// </summary>
            decimal _baseProgress = -1;
            decimal _zipEntryCount;
            ZipFile _zipImport;
            Block _parent;
            Identifier[] _wantedChildList;
            public decimal Value { get { return _value; } }
            public decimal Range { get { return _range; } }
            
            //Starts a progress.  Needs Range, Value, and Caption to be valid
            public Block()
            {
            }
            public Block(Identifier ID, string Message)
            {
                Start(ID, Message);
            }
            public Block(Identifier ID, string Message, int Range)
            {
                Start(ID, Message, Range);
            }
            public Block(Identifier ID, string Message, params Identifier[] ChildList)
            {
                Start(ID, Message, 0, ChildList);
            }
            public Block(Identifier ID, string Message, int Range, params Identifier[] ChildList)
            {
                Start(ID, Message, Range, ChildList);
            }
            //Constructor for zipFile to keep track of progress.  Provides the increment function based on
            //sub block completions.
            public Block(Identifier ID, string Message, ZipFile Import)
            {
                Start(ID, Message, Import);
            }

            public void Dispose()
            {
                Complete();
            }
            private bool CheckIfParentWantsMe()
            {
                // With no active block this one becomes the outermost block, unless it is opened
                // inside an unwanted block. Otherwise it only takes over if the active block
                // listed this exact Identifier instance, compared by reference and not by Name.
                if (_current == null)
                {
                    return _unwanted == 0;
                }

                if (_current._wantedChildList == null)
                {
                    return false;
                }

                if (_current._wantedChildList.Count() > 0)
                {
                    foreach (Identifier TestThis in _current._wantedChildList)
                    {
                        if (TestThis == _ID)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            private void Start(Identifier ID, string Message)
            {
                Start(ID, Message, 100);
            }
            private void Start(Identifier ID, string Message, int Range)
            {
                _ID = ID;

                //If the parent didn't ask for the block I'm entering, check the next parent
                if (!CheckIfParentWantsMe())
                {
                    // An unwanted block records the previous block and sets _current to null,
                    // which hides all nested blocks from progress. Complete later restores
                    // _current from _parent.
                    _parent = _current;
                    _current = null;
                    _unwanted++;
                    return;
                }

                //this is changed but we want to point to the new block
                _parent = _current;

                _current = this;

                // This assumes SetClearStatusTimer and SetFloating were called first; a null timer
                // or popup throws here.
                GP.ClearStatusTimer.Enabled = false;
                _range = Range;
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();

                if (GP.TextBox == null || GP.ProgressBar == null)
                {
                    GP.Floating.Show();
                    GP.Floating.Refresh();
                }
                else
                {
                    if (GP.TextBox.IsDisposed || GP.ProgressBar.IsDisposed)
                    {
                        GP.Floating.Show();
                        GP.Floating.Refresh();
                    }
                    else if (!GP.TextBox.Visible || !GP.ProgressBar.Visible)
                    {
                        GP.Floating.Show();
                        GP.Floating.Refresh();
                    }
                }

                GP.Message = Message;

                //This works because we just redefined _current
                ProgressPercentage = 0;
            }
            //Same as above but is only called when we list children that we want help knowing completion from
            private void Start(Identifier ID, string Message, int Range, Identifier[] ChildList)
            {
                //Range is made superficially bigger to allow for sub progress information loading.
                _wantedChildList = ChildList;

                // Each wanted child adds one unit to Range. For example, Range 10 with 2 children
                // gives 12, so every Increment or finished child is worth 100/12.
                Start(ID, Message, Range + ChildList.Count());
            }
            //Basically start that is specialized to work with importing a ZipFile by setting up ExtractProgress handler
            private void Start(Identifier ID, string Message, ZipFile Import)
            {
                _zipImport = Import;
                // The zip base starts at 0 rather than -1, so IncrementFromChild will not re-seed
                // it.
                _baseProgress = 0;

                _zipEntryCount = _zipImport.Count;
                _zipImport.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(ExtractIncrement);
                _zipImport.SaveProgress += new EventHandler<SaveProgressEventArgs>(SaveIncrement);

                Start(ID, Message);
            }
            //Increments ExtractProgress based on total zip entries or by checking for each entry detail
            private void ExtractIncrement(object sender, ExtractProgressEventArgs e)
            {
                if (e.EventType == ZipProgressEventType.Extracting_AfterExtractEntry)
                {
                    // After each entry, progress moves up by Range/entries. For example, Range 100
                    // with 4 entries gives 25, 50, 75, 100. An EntriesTotal of 0 falls back to the
                    // count taken in Start.
                    ProgressPercentage = _baseProgress + Range / (e.EntriesTotal == 0? _zipEntryCount : e.EntriesTotal);

                    _baseProgress = ProgressPercentage;
                }
                if (e.EventType == ZipProgressEventType.Extracting_EntryBytesWritten)
                {
                    // Within an entry, progress adds the entry's byte fraction times its share.
                    // For example, half of entry 2 of 4 gives 25 + 0.5*25 = 37.5.
                    ProgressPercentage = _baseProgress + (decimal)e.BytesTransferred / (decimal)e.TotalBytesToTransfer * (Range / _zipImport.Count());
                }

                if (_parent != null)
                {
                    _parent.IncrementFromChild(ProgressPercentage);
                }
            }
            //Increments SaveProgress based on total zip entries or by checking for each entry detail
            private void SaveIncrement(object sender, SaveProgressEventArgs e)
            {
                if (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
                {
                    // EntriesTotal is used directly, so a value of 0 throws DivideByZeroException
                    // with decimal operands.
                    ProgressPercentage = _baseProgress + Range / e.EntriesTotal;

                    _baseProgress = ProgressPercentage;
                }
                if (e.EventType == ZipProgressEventType.Saving_EntryBytesRead)
                {
                    ProgressPercentage = _baseProgress + 
                        (decimal)e.BytesTransferred / (decimal)e.TotalBytesToTransfer * (Range / _zipImport.Count());
                }

                if (_parent != null)
                {
                    _parent.IncrementFromChild(ProgressPercentage);
                }
            }

            public void Increment()
            {
                // Each call adds 100/Range. For example, Range 4 gives 25 per call. The value is
                // clamped to 100 only at display.
                ProgressPercentage += 100 / Range;
                // The base moves with the progress, so the next child adds from here.
                _baseProgress = ProgressPercentage;

                if (_parent != null)
                {
                    _parent.IncrementFromChild(ProgressPercentage);
                }
            }

            //This is reserved for children
            private void IncrementFromChild(decimal Total)
            {
                if (_baseProgress == -1)
                {
                    _baseProgress = ProgressPercentage;
                }

                //Current progress will equal base progress plus portion based on total.
                //Base progress will be zero if there was no zip file
                //Total will be on a scale of 0-100
                ProgressPercentage = (_baseProgress == -1 ? 0 : _baseProgress) + 100 / Range / 100 * Total;

                if (_parent != null)
                {
                    //Pass my own progress up, as Increment does
                    _parent.IncrementFromChild(ProgressPercentage);
                }
            }

            //Fires when the block is Disposed
            public void Complete()
            {
                // The zip no longer reports to this block once it is done.
                if (_zipImport != null)
                {
                    _zipImport.ExtractProgress -= new EventHandler<ExtractProgressEventArgs>(ExtractIncrement);
                    _zipImport.SaveProgress -= new EventHandler<SaveProgressEventArgs>(SaveIncrement);
                }

                // A skipped block (see Start) only restores the active block pointer and its count
                // and does no GUI or parent work.
                if (_current == null)
                {
                    _unwanted--;
                    _current = _parent;
                    return;
                }

                //This is the outer block.  Clean up the GUI
                if (_parent == null)
                {
                    Cursor.Hide();
                    Cursor.Current = Cursors.Default;

                    GP.Message = "Complete";
                    ProgressPercentage = 100;

                    if (GP.ClearStatusTimer != null)
                    {
                        // Interval 1 makes the timer fire almost at once. TimerHandler then
                        // switches to a 3-second delay before clearing the status.
                        GP.ClearStatusTimer.Interval = 1;
                        GP.ClearStatusTimer.Enabled = true;
                    }
                    if (GP.Floating != null)
                    {
                        if (GP.Floating.Visible)
                        {
                            GP.Floating.Hide();
                        }
                    }
                }
                //This is an inner block.  Tell the parent that i have completed.
                else
                {
                    _parent.IncrementFromChild(100);

                    // The parent's finished progress becomes its new base, so the next child adds
                    // from here instead of from the old base.
                    _parent._baseProgress = _parent._value;
                }

                //Return some meaning to _current
                _current = _parent;
            }

            //This is a convenient way to call GP.ProgressPercentage directly when _parent is null but
            //can also be used by inner blocks to set themselves instead of using Increment functions
            decimal ProgressPercentage
            {
                get
                {
                    return _value;
                }
                set
                {
                    // Only the outermost block writes to the shared controls. Inner blocks keep
                    // their value local and report through IncrementFromChild.
                    _value = value;

                    if (_parent == null)
                    {
                        GP.ProgressPercentage = _value;
                    }
                }
            }
        }
    }
}
