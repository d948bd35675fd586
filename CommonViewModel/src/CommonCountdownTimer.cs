using System;
using System.ComponentModel;
using System.Threading;

namespace CommonViewModel
{
  /// <summary>
  /// Counts down DurationMS from Start, checking every interval; IsActive is true until the time is up or Stop.
  /// Stop only takes a private lock and disposes the timer, so it may be called from a finalizer.
  /// </summary>
  public class CommonCountdownTimer : INotifyPropertyChanged
  {
    public CommonCountdownTimer(int durationMs, int intervalMs)
    {
      _DurationMS = durationMs;
      _IntervalMS = intervalMs;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public int DurationMS
    {
      get { return _DurationMS; }
    }
    public bool IsActive
    {
      get { return _bActive; }
    }
    public void Start()
    {
      lock (_Lock)
      {
        _Timer?.Dispose();
        _dtEnd = DateTime.UtcNow.AddMilliseconds(_DurationMS);
        _Timer = new Timer(OnTick, null, _IntervalMS, _IntervalMS);
      }
      SetActive(true);
    }
    public void Stop()
    {
      lock (_Lock)
      {
        _Timer?.Dispose();
        _Timer = null;
      }
      SetActive(false);
    }

    private void OnTick(object state)
    {
      bool bUp;
      lock (_Lock)
      {
        bUp = (_Timer != null) && (DateTime.UtcNow >= _dtEnd);
      }
      if (bUp)
      {
        Stop();
      }
    }
    private void SetActive(bool bActive)
    {
      if (_bActive != bActive)
      {
        _bActive = bActive;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsActive"));
      }
    }

    private readonly int _DurationMS;
    private readonly int _IntervalMS;
    private readonly object _Lock = new object();
    private Timer _Timer;
    private DateTime _dtEnd;
    private volatile bool _bActive;
  }
}
