using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace SyvaVio
{
  /// <summary>
  /// Interaction logic for App.xaml.
  /// </summary>
  public partial class App : Application
  {
    #region | data |
    /// <summary>
    /// startup flag: 1 if application should run in top most mode (/T param).
    /// </summary>
    private bool _bTopMost = false;

    /// <summary>
    /// exit code of application - equals the number of completely finished PointDetect 3D objects
    /// </summary>
    private int _ExitCode = 1;

    // program patrams
    private string _ConfigFile = string.Empty; // /C:config file name
    private string _CCSName = string.Empty;    // /N: CCS generator type name
    private string _PointFile = string.Empty;  // /P:report file name or number of already captured points
    private string _DefaultPath = string.Empty;// /D:unified default path for configuration and report files
    #endregion | data |

    public App()
    {
      // The following code is neccessary for all Applications, 
      // because LORRINEX_PointPickerVIO functions use it's own double parsing methods internally.
      Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
      Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
      // The default cultures also cover threads created later, not only the current one.
      CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
      CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
      // WPF bindings format and parse with the element's Language, not the thread culture, so this
      // makes bound numbers invariant too. OverrideMetadata may run only once per type, which
      // holds here in the constructor.
      FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.InvariantCulture.IetfLanguageTag)));

      // As the app overrules the common textbox behavior, handle Drag & Drop on mouse down only when necessary:
      EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewMouseLeftButtonDownEvent,
                                         new MouseButtonEventHandler(OnTextBox_SelectivelyIgnoreMouseBtn));
      // see http://www.wpfwiki.com/D%26DTextboxSelection
      // see https://social.msdn.microsoft.com/Forums/vstudio/en-US/261b3c6a-7c83-42ee-88c9-16a9c7029c41/wpf-textbox-selection-behaviour-mouse-click-vs-double-click?forum=wpf
      EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent,
                                         new RoutedEventHandler(OnTextBox_SelectAll));
      // Double-click selects the whole text instead of a single word.
      EventManager.RegisterClassHandler(typeof(TextBox), Control.MouseDoubleClickEvent,
                                         new RoutedEventHandler(OnTextBox_SelectAll));

      // handle common Enter key
      EventManager.RegisterClassHandler(typeof(TextBox), UIElement.KeyUpEvent, new KeyEventHandler(OnCommonKeyUp));
    } // c'tor.

    #region | properties |
    /// <summary>configuration file name</summary>
    public string ConfigFile => _ConfigFile;
    /// <summary>CCS generator name</summary>
    public string CCSName => _CCSName;
    /// <summary>report file name</summary>
    public string PointFile => _PointFile;
    /// <summary>default path</summary>
    public string DefaultPath => _DefaultPath;
    /// <summary>if top most mode (/T param)</summary>
    public bool IsTopMost => _bTopMost;
    /// <summary>exit code</summary>
    public int ExitCode {
      get => _ExitCode;
      set => _ExitCode = value;
    }
    #endregion | properties |

    #region | startup / exit |

		/// <summary>
    /// Startup event handler.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
		protected void App_Startup(object sender, StartupEventArgs args)
    {
      foreach (var arg in args.Args) {
        // A value option needs at least one character after the colon; "/C:" alone matches neither
        // branch and is dropped.
        int cchLen = arg.Length;

        // /C: /D: /N: /P:
        if (cchLen > 3 && arg[0] == '/' && arg[2] == ':') {
          // The option letter is case-insensitive, unknown letters are ignored, and a repeated
          // option keeps its last value.
          switch (arg[1]) {
            case 'C':
            case 'c':
              _ConfigFile = arg.Substring(3);
              break;
            case 'D':
            case 'd':
              _DefaultPath = arg.Substring(3);
              break;
            case 'N':
            case 'n':
              _CCSName = arg.Substring(3);
              break;
            case 'P':
            case 'p':
              _PointFile = arg.Substring(3);
              break;
          } // switch
        }
        // /T - top most
        else if (cchLen == 2 && arg[0] == '/') {
          // Only the bare "/T" sets top most; "/T:x" falls into the first branch and is ignored.
          switch (arg[1]) {
            case 'T':
            case 't':
              _bTopMost = true;
              break;
          }
        }
      } // foreach
    } // App_Startup()

    /// <summary>
    /// Exit event handler.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="ExitEventArgs"/> instance containing the event data.</param>
    protected override void OnExit(ExitEventArgs args)
    {
      // The Exit event runs first, so any exit code its handlers set is then replaced by
      // _ExitCode.
      base.OnExit(args);
      // Return exit code to OS
      args.ApplicationExitCode = _ExitCode;
    }
    #endregion | startup / exit |

    #region | textbox stuff |
    /// <summary>
    /// Handles the <see cref="E:TextBox_PreviewMouseBtnDown" /> event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
    protected static void OnTextBox_SelectivelyIgnoreMouseBtn(object sender, MouseButtonEventArgs e)
    {
      DependencyObject parent = e.OriginalSource as UIElement;
      while (parent != null && !(parent is TextBox)) parent = VisualTreeHelper.GetParent(parent);

      var tb = parent as TextBox;

      // The first click on an unfocused box only focuses it and is swallowed, so the caret does
      // not undo the select-all from GotKeyboardFocus. Later clicks pass through for caret and
      // drag and drop.
      if (tb != null && !tb.IsKeyboardFocusWithin) {
        tb.Focus();
        e.Handled = true;
      }
    }

    protected static void OnTextBox_SelectAll(object sender, RoutedEventArgs e)
    {
      // Does nothing when the original source is not a TextBox.
      var tb = e.OriginalSource as TextBox;
      tb?.SelectAll();
    }

    public static void OnCommonKeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return) {
        // update edit field content, TextBox version
        if (sender is TextBox tb) {
          // Enter pushes the text to its bound source right away, for bindings that would
          // otherwise update only on lost focus. An unbound box is left as is.
          var be = BindingOperations.GetBindingExpression(tb, TextBox.TextProperty);
          
          if (be != null) be.UpdateSource();
        }
      }
    }
    #endregion | textbox stuff |
  } // c'l.
} // ns.
