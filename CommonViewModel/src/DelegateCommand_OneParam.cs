using System;
using System.Windows.Input;

namespace CommonViewModel
{
  /// <summary>An ICommand that hands its parameter, as T, to one handler; always executable.</summary>
  public class DelegateCommand_OneParam<T> : ICommand
  {
    public DelegateCommand_OneParam(Action<T> execute)
    {
      _Execute = execute;
    }
    public event EventHandler CanExecuteChanged { add { } remove { } }
    public bool CanExecute(object parameter)
    {
      return true;
    }
    public void Execute(object parameter)
    {
      _Execute?.Invoke((parameter is T) ? (T)parameter : default(T));
    }
    private readonly Action<T> _Execute;
  }
}
