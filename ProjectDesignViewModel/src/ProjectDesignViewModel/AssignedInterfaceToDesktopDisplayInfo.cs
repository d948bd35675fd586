/*
 * Describes a desktop-display assignment: the target interface GUID, the target parameter group,
 * the split row and column, and a short name, together with the source parameter group. The
 * constructor flag chooses whether both group IDs start at 0 or at -1, and Empty uses -1.
 */
using System;

namespace ProjectDesignViewModel
{
    public struct AssignedInterfaceToDesktopDisplayInfo
    {
        /// <summary>
        /// bZero true sets both group IDs to 0, false sets both to -1; the GUID is empty, the split
        /// positions are 0 and the name is empty either way.
        /// </summary>
        public AssignedInterfaceToDesktopDisplayInfo(bool bZero)
        {
            _DstInterfaceGUID = Guid.Empty;
            _DstParamGroupID = -1;
            _DstSplitRowPos = 0;
            _DstSplitColPos = 0;
            _DstShortName = string.Empty;
            if (bZero)
            {
                _DstParamGroupID = 0;
                _SrcParamGroupID = 0;
            }
            else
            {
                _DstParamGroupID = -1;
                _SrcParamGroupID = -1;
            }
        }

        /// <summary>
        /// Both group IDs are -1 here, which separates it from a zeroed instance.
        /// </summary>
        public static readonly AssignedInterfaceToDesktopDisplayInfo Empty = new AssignedInterfaceToDesktopDisplayInfo(false);

        public Guid                 _DstInterfaceGUID;
        public int                  _DstParamGroupID;
        public int                  _DstSplitRowPos;
        public int                  _DstSplitColPos;
        public string               _DstShortName;
        public int                  _SrcParamGroupID;
    }
}
