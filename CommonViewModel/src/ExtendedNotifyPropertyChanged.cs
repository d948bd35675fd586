using System.ComponentModel;
using System.Windows.Threading;

namespace CommonViewModel
{
  /// <summary>
  /// INotifyPropertyChanged with a parent link; the root (no parent) owns the lock object and the dispatcher
  /// that the whole tree shares.
  /// </summary>
  public class ExtendedNotifyPropertyChanged : INotifyPropertyChanged
  {
    protected ExtendedNotifyPropertyChanged(ExtendedNotifyPropertyChanged parent)
    {
      _Parent = parent;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>The element this one belongs to (null for the root).</summary>
    public ExtendedNotifyPropertyChanged Parent
    {
      get { return _Parent; }
    }
    /// <summary>The lock the tree's setters write under; the root's own object unless overridden.</summary>
    public virtual object LockObject
    {
      get { return (_Parent != null) ? _Parent.LockObject : _LockObject; }
    }
    /// <summary>The dispatcher notifications are raised on; the root's unless overridden.</summary>
    public virtual Dispatcher Dispatcher
    {
      get { return _Parent?.Dispatcher; }
    }
    public virtual bool IsVisible
    {
      get { return _bVisible; }
      set
      {
        if (_bVisible != value)
        {
          _bVisible = value;
          OnPropertyChanged("IsVisible", true);
          IsShown = _bVisible;
        }
      }
    }
    /// <summary>Whether the element is shown now.</summary>
    public bool IsShown
    {
      get { return _bShown; }
      set
      {
        if (_bShown != value)
        {
          _bShown = value;
          OnPropertyChanged("IsShown", true);
        }
      }
    }
    /// <summary>Drops the parent link; the element no longer belongs to the tree.</summary>
    public virtual void Clear()
    {
      _Parent = null;
    }

    /// <summary>Raises PropertyChanged; with bOnDispatcher from another thread it is posted to the tree's dispatcher.</summary>
    protected void OnPropertyChanged(string sName, bool bOnDispatcher)
    {
      Dispatcher tDisp = bOnDispatcher ? Dispatcher : null;
      if ((tDisp != null) && !tDisp.CheckAccess())
      {
        tDisp.BeginInvoke(new System.Action(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(sName))));
      }
      else
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(sName));
      }
    }

    protected bool _bVisible = true;
    protected bool _bShown = true;
    private ExtendedNotifyPropertyChanged _Parent;
    private readonly object _LockObject = new object();
  }
}
