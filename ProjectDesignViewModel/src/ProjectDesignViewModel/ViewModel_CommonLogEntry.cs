/*
 * Keeps the level, source and message of a log entry as bindable properties. Each setter writes
 * under a lock object supplied by the creator and raises PropertyChanged after the lock is
 * released; getters read without the lock.
 */
using System.ComponentModel;

namespace ProjectDesignViewModel
{
    /// <summary>
    /// This implements a log entry.
    /// </summary>
    public class ViewModel_CommonLogEntry : INotifyPropertyChanged
    {
        /// <summary>
        /// lockObject must not be null, since lock on null throws ArgumentNullException; entries
        /// given the same object serialize their writes.
        /// </summary>
        public ViewModel_CommonLogEntry(object lockObject)
        {
            _LockObject = lockObject;
        }

        public int LevelTyp
        {
            get
            {
                return _tLevel;
            }
            set
            {
                if (_tLevel != value)
                {
                    lock (_LockObject)
                    {
                        _tLevel = value;
                    }
                    // Raised outside the lock, so handlers do not run while the lock is held.
                    this.OnPropertyChanged("LevelTyp");
                }
            }
        }

        public string SrcString
        {
            get
            {
                return _strSrc;
            }
            set
            {
                if (_strSrc != value)
                {
                    lock (_LockObject)
                    {
                        _strSrc = value;
                    }
                    this.OnPropertyChanged("SrcString");
                }
            }
        }

        public string MsgString
        {
            get
            {
                return _strMsg;
            }
            set
            {
                if (_strMsg != value)
                {
                    lock (_LockObject)
                    {
                        _strMsg = value;
                    }
                    this.OnPropertyChanged("MsgString");
                }
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs on whichever thread called the setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private readonly object     _LockObject;

        protected int               _tLevel = 0;
        protected string            _strSrc = string.Empty;
        protected string            _strMsg = string.Empty;
    }
}
