using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using PDProxy;
using CommonHelper_UI;

namespace ProjectDesignViewModel
{
    /// <summary>A parameter group of an area (SemanticTyp is its ParamGroupTyp); NodeElements holds its parameters.</summary>
    public class ViewModel_NodeElement_ParamGroup : ViewModel_NodeElement
    {
        public ViewModel_NodeElement_ParamGroup(ViewModel viewModel, PD_ElementInfo_Common info, ViewModel_NodeElement_Area parent)
            : base(viewModel, info, parent)
        {
        }

        /// <summary>The group's parameters (ViewModel_NodeElement_Param).</summary>
        public ObservableCollection<ViewModel_NodeElement> NodeElements { get; } = new ObservableCollection<ViewModel_NodeElement>();

        /// <summary>The node (or interface node) the group belongs to.</summary>
        public ViewModel_Node Node
        {
            get { return Parent?.Parent as ViewModel_Node; }
        }

        /// <summary>The parameter whose SemanticTyp (ParamTyp) is tParam, or null.</summary>
        public ViewModel_NodeElement_Param GetParam_ByTyp(int tParam)
        {
            foreach (ViewModel_NodeElement tEl in NodeElements)
            {
                if (tEl.SemanticTyp == tParam)
                {
                    return tEl as ViewModel_NodeElement_Param;
                }
            }
            return null;
        }

        public void OnParamElement_Destroyed(ParamElement e)
        {
            for (int vIdx = 0; vIdx < NodeElements.Count; vIdx++)
            {
                if ((NodeElements[vIdx] as ViewModel_NodeElement_Param)?.ParamElement == e)
                {
                    NodeElements.RemoveAt(vIdx);
                    return;
                }
            }
        }

        #region desktop display
        /// <summary>A desktop display group's rectangle on the computer's desktop (Px_Pos_X/Y, Px_Width/Height); false if it has none.</summary>
        public bool DesktopDisplay_GetRect(ref Rect r)
        {
            int x, y, w, h;
            if ((SemanticTyp == (int)ParamGroupTyp.Desktop_Display) &&
                GetInt(ParamTyp.Px_Pos_X, out x) && GetInt(ParamTyp.Px_Pos_Y, out y) &&
                GetInt(ParamTyp.Px_Width, out w) && GetInt(ParamTyp.Px_Height, out h))
            {
                r = new Rect(x, y, w, h);
                return true;
            }
            return false;
        }
        /// <summary>Split part (iRow, iCol) of rDisplay divided into qRows x qCols parts.</summary>
        public static Rect DesktopDisplay_GetPartRect(Rect rDisplay, int qRows, int qCols, int iRow, int iCol)
        {
            return new Rect(rDisplay.X + iCol * rDisplay.Width / qCols, rDisplay.Y + iRow * rDisplay.Height / qRows,
                            rDisplay.Width / qCols, rDisplay.Height / qRows);
        }
        /// <summary>Shows the identification pattern with both labels on that desktop rectangle of the computer.</summary>
        public bool DesktopDisplay_Ident(Rect r, string sShortName, string sSrcName, uint durationMS)
        {
            int iErr;
            Guid guidComputer = Node?.GUID ?? Guid.Empty;
            CommonState tState = DllProxy.Instance.ShowIdentPattern(guidComputer, (int)r.X, (int)r.Y, (int)r.Width, (int)r.Height, sShortName, sSrcName, durationMS, out iErr);
            return _ViewModel.CheckResult(tState, iErr, "DesktopDisplay_Ident");
        }
        /// <summary>Hides the identification pattern on that desktop rectangle of the computer.</summary>
        public bool DesktopDisplay_HideTestPattern(Rect r)
        {
            int iErr;
            Guid guidComputer = Node?.GUID ?? Guid.Empty;
            CommonState tState = DllProxy.Instance.HideIdentPattern(guidComputer, (int)r.X, (int)r.Y, (int)r.Width, (int)r.Height, out iErr);
            return _ViewModel.CheckResult(tState, iErr, "DesktopDisplay_HideTestPattern");
        }
        /// <summary>
        /// The computer's image output assigned to split part (row, col) of this desktop display: the interface whose
        /// Source_Split_Pos group names this group's ID (Index) and that row/column (Split_Rows/Split_Cols); null if none.
        /// </summary>
        public ViewModel_InterfaceNode DesktopDisplay_GetAssignedInterface(int iRow, int iCol)
        {
            ViewModel_NodeElement_Area area = Node?.Area_Image_Signal_Out;
            if (area != null)
            {
                foreach (ViewModel_Node tSub in area.SubNodes)
                {
                    ViewModel_InterfaceNode tIf = tSub as ViewModel_InterfaceNode;
                    ViewModel_NodeElement_ParamGroup pg = tIf?.SplitPosGroup;
                    int iDisp, r, c;
                    if ((pg != null) && pg.GetInt(ParamTyp.Index, out iDisp) && (iDisp == ID) &&
                        pg.GetInt(ParamTyp.Split_Rows, out r) && (r == iRow) &&
                        pg.GetInt(ParamTyp.Split_Cols, out c) && (c == iCol))
                    {
                        return tIf;
                    }
                }
            }
            return null;
        }
        #endregion

        internal bool GetInt(ParamTyp tParam, out int iVal)
        {
            iVal = 0;
            string sVal = GetParam_ByTyp((int)tParam)?.Value;
            return (sVal != null) && int.TryParse(sVal, NumberStyles.Integer, CommonHlp.cDefaultNumberFormat, out iVal);
        }

        /// <summary>Re-reads the group's parameters from the engine: new ones added, gone ones destroyed, the rest updated.</summary>
        internal void Sync(Guid guidItem)
        {
            PD_ParamValueStr[] lParam = _ViewModel.GetParamList(guidItem, ID);
            for (int vIdx = NodeElements.Count - 1; vIdx >= 0; vIdx--)
            {
                ParamElement tEl = (NodeElements[vIdx] as ViewModel_NodeElement_Param)?.ParamElement;
                if ((tEl != null) && (Array.FindIndex(lParam, p => p.ID == tEl.ID) < 0))
                {
                    tEl.Clear();
                }
            }
            foreach (PD_ParamValueStr tVal in lParam)
            {
                ViewModel_NodeElement_Param tParam = null;
                foreach (ViewModel_NodeElement tEl in NodeElements)
                {
                    if (tEl.ID == tVal.ID)
                    {
                        tParam = tEl as ViewModel_NodeElement_Param;
                    }
                }
                if (tParam == null)
                {
                    NodeElements.Add(new ViewModel_NodeElement_Param(_ViewModel, new ParamElement(tVal), this));
                }
                else
                {
                    tParam.ParamElement.SettingsFlag = tVal.SettingsFlag;
                    tParam.ParamElement.ValueTyp = tVal.ParamValTyp;
                    tParam.ParamElement.Value = tVal.Value;
                }
            }
        }
    }
}
