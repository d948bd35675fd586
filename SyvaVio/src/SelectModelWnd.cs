/*
 * Lets the user edit a PD_3DModelParam in a modal dialog before it is read back through Param. The
 * constructor seeds default values, and the file-name and texture-coordinate flag properties read
 * and write fields of _Param, raising PropertyChanged only when a value really changes. The file
 * button stores the chosen path through FileName, and Finish closes with success only when a path
 * is set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CallaRa;

namespace SyvaVio
{
  /// <summary>
  /// Interaction logic for SelectModelWnd.xaml
  /// </summary>
  public partial class SelectModelWnd : TelnoLin.CustomWindow, INotifyPropertyChanged
  {
    #region | data |
    protected PD_3DModelParam _Param = PD_3DModelParam.Empty;
    #endregion | data |

    public SelectModelWnd()
    {
      // Defaults are written straight into the fields, so no PropertyChanged is raised for them.
      InitializeComponent();
      // defaults
      _Param._bModelUse_TC_Normalize = 0;
      _Param._tSurface = SurfaceTyp.surStanford;
      _Param._ModelUse_ForceCulMode = 0; // 0..undef - use wanted, 1..cw, -1..ccw
    }

    #region | properties |
    /// <summary>
    /// Replacing the whole parameter set here raises no PropertyChanged, unlike the per-field
    /// properties below.
    /// </summary>
    public PD_3DModelParam Param
    {
      get => _Param;
      set => _Param = value;
    }

    public string FileName
    {
      get => _Param._strFileName;
      set
      {
        // Comparing first means that assigning the same path raises no notification.
        if (_Param._strFileName != value) {
          _Param._strFileName = value;
          OnPropertyChanged(nameof(FileName));
        }
      }
    }

    public int IsTCNormalize
    {
      get => _Param._bModelUse_TC_Normalize;
      set
      {
        if (_Param._bModelUse_TC_Normalize != value) {
          _Param._bModelUse_TC_Normalize = value;
          OnPropertyChanged(nameof(IsTCNormalize));
        }
      }
    }

    public int IsTCInvertU
    {
      get => _Param._bModelUse_TC_Invert_U;
      set
      {
        if (_Param._bModelUse_TC_Invert_U != value) {
          _Param._bModelUse_TC_Invert_U = value;
          OnPropertyChanged(nameof(IsTCInvertU));
        }
      }
    }

    public int IsTCInvertV
    {
      get => _Param._bModelUse_TC_Invert_V;
      set
      {
        if (_Param._bModelUse_TC_Invert_V != value) {
          _Param._bModelUse_TC_Invert_V = value;
          OnPropertyChanged(nameof(IsTCInvertV));
        }
      }
    }
    #endregion | properties |

    #region | INotifyPropertyChanged interface |
    protected virtual void OnPropertyChanged(string name)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public event PropertyChangedEventHandler PropertyChanged;
    #endregion | INotifyPropertyChanged interface |

    #region | UI interaction |
    private void OnBtnSelectFile(object sender, RoutedEventArgs e)
    {
      string sFile = string.Empty;

      var dlg = new Microsoft.Win32.OpenFileDialog() {
        Title = "Select 3D-model file to use",
        Filter = "all files|*.*||",
        FilterIndex = 1,
        CheckPathExists = true,
        CheckFileExists = true,
        Multiselect = false
      };

      // ShowDialog returns a nullable bool, and only true counts; on cancel sFile stays empty and
      // the early return keeps the previous FileName.
      if (dlg.ShowDialog(this) == true) sFile = dlg.FileName;

      if (string.IsNullOrEmpty(sFile)) return;

      FileName = sFile;
    }

    private void OnBtnFinish(object sender, RoutedEventArgs e)
    {
      // An empty file name gives false, which still closes the dialog, but as a cancel.
      DialogResult = !string.IsNullOrEmpty(_Param._strFileName);
    }
    #endregion | UI interaction |
  } // c'l.
} // ns.
