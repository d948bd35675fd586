using CommonHelper_UI;
using PDProxy;
using ProjectDesignViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DesktopConfigCtrl
{
    /// <summary>
    /// Container of one desktop display group in View_Displays. It sits at the display's desktop
    /// position and is split into Split_Rows x Split_Cols parts, each with the image output
    /// assigned to it. Part rectangles are relative to the display (as the view model splits it).
    /// </summary>
    public class View_Display : ListBoxItem
    {
        private static readonly DependencyPropertyKey DisplayPartsPropertyKey =
                                                      DependencyProperty.RegisterReadOnly("DisplayParts",
                                                                                          typeof(IEnumerable<View_DisplayPart>), typeof(View_Display),
                                                                                          new FrameworkPropertyMetadata(new View_DisplayPart[0]));
        public static readonly DependencyProperty DisplayPartsProperty = DisplayPartsPropertyKey.DependencyProperty;

        private double _CntOffsX;
        private double _CntOffsY;

        static View_Display()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_Display), new FrameworkPropertyMetadata(typeof(View_Display)));
        }

        public View_Display()
        {
            this.DataContextChanged += Control_DataContextChanged;
        }

        public IEnumerable<View_DisplayPart> DisplayParts
        {
            get => (IEnumerable<View_DisplayPart>)GetValue(DisplayPartsProperty);
        }

        public double CntOffsX => _CntOffsX;
        public double CntOffsY => _CntOffsY;

        /// <summary>
        /// The parts are rebuilt for a new group and whenever one of its parameter values changes;
        /// the weak subscription lets a discarded view go.
        /// </summary>
        private void Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue is ViewModel_NodeElement_ParamGroup PGOld)
                foreach (ViewModel_NodeElement tEl in PGOld.NodeElements)
                    PropertyChangedEventManager.RemoveHandler(tEl, Param_PropertyChanged, "Value");

            if (args.NewValue is ViewModel_NodeElement_ParamGroup PGNew)
                foreach (ViewModel_NodeElement tEl in PGNew.NodeElements)
                    PropertyChangedEventManager.AddHandler(tEl, Param_PropertyChanged, "Value");

            CreateDisplayParts();
        }

        private void Param_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            CreateDisplayParts();
        }

        private void CreateDisplayParts()
        {
            var lParts = new List<View_DisplayPart>();
            Rect rDisplay = Rect.Empty;

            if (DataContext is ViewModel_NodeElement_ParamGroup PG && PG.DesktopDisplay_GetRect(ref rDisplay))
            {
                int iRows = GetSplitCount(PG, ParamTyp.Split_Rows);
                int iCols = GetSplitCount(PG, ParamTyp.Split_Cols);
                Rect rLocal = new Rect(rDisplay.Size);

                for (int r = 0; r < iRows; r++)
                    for (int c = 0; c < iCols; c++)
                        lParts.Add(new View_DisplayPart(ViewModel_NodeElement_ParamGroup.DesktopDisplay_GetPartRect(rLocal, iRows, iCols, r, c),
                                                        this, PG.DesktopDisplay_GetAssignedInterface(r, c)));

                _CntOffsX = rDisplay.X;
                _CntOffsY = rDisplay.Y;
                Canvas.SetLeft(this, _CntOffsX);
                Canvas.SetTop(this, _CntOffsY);
                Width = rDisplay.Width;
                Height = rDisplay.Height;
            }

            SetValue(DisplayPartsPropertyKey, lParts);
            VisualElementsHelper.FindVisualParent<OwnCtrl>(this, true)?.InvalidateMeasure();
        }

        /// <summary>
        /// A missing or invalid split count means one undivided row or column.
        /// </summary>
        private static int GetSplitCount(ViewModel_NodeElement_ParamGroup PG, ParamTyp tParam)
        {
            string sVal = PG.GetParam_ByTyp((int)tParam)?.Value;
            return (int.TryParse(sVal, NumberStyles.Integer, CommonHlp.cDefaultNumberFormat, out int iVal) && iVal > 0) ? iVal : 1;
        }
    }
}
