/* Stand-in for the native point-picker renderer (no rendering): the exported interface of
   PointPickerDll (8-bit text, PPProxy, CharSet.Ansi) and PointPickerDllW (PP_WIDE: UTF-16 text,
   CallaRa, CharSet.Unicode). One source, built twice.
   Returns: 1 = done / found, 0 = failed / nothing. Flags (C# bool) are 32-bit ints.
   Lists: SimpleDataList; the library allocates, ClearDynDataList releases every list it has handed
   out (PPProxy passes the descriptor as out, so the pointer may not reach it). */
#ifndef POINTPICKERDLL_H
#define POINTPICKERDLL_H
#include <stdint.h>

#ifdef _WIN32
#define PP_API __declspec(dllexport)
#else
#define PP_API __attribute__((visibility("default")))
#endif

#ifdef PP_WIDE
typedef uint16_t ppchar;   /* UTF-16 */
#else
typedef char     ppchar;   /* 8-bit (UTF-8 off Windows) */
#endif

/* SimpleDataList._tEl (CallaRa.SimpleDataList.ElementTyp; PPProxy e_3PointSelInfo = 1,
   e_1CSVInteger = 2, e_3DModelSubMeshInfo = 3). Char lists are 8-bit in both builds (C# char
   marshals as 1 byte there), size = text length, buffer NUL-terminated. */
enum { PP_EL_UNSPECIFIC = 0, PP_EL_POINTSELDESC = 1, PP_EL_CHAR = 2, PP_EL_SUBMESHINFO = 3, PP_EL_UNDEF = 4 };

/* SceneGraphNotifyCmdTyp, sent as SceneGraph_NMHDR.code with WM_NOTIFY (0x4E) to the GL window's parent
   (Windows only). PP_NM_CLEAR_FOCUS is PPProxy's Code_Val.NM_SET_FOCUS (GL window got the focus). */
enum { PP_NM_NONE = 0, PP_NM_POINT_ADD = 1, PP_NM_POINT_REMOVE = 2, PP_NM_POINT_CHANGED = 3,
       PP_NM_NEW_LIST = 4, PP_NM_CLEAR_FOCUS = 5 };

typedef struct {            /* 24 bytes */
  int32_t  tEl;
  uint64_t size;            /* element count */
  void*    ptr;
} SimpleDataList;

typedef struct {            /* CallaRa.PointSelDesc / PDProxy.PD_3DModelPoint: 192 (W) / 120 bytes */
  uint64_t ID;
  int32_t  iPt;
  float    CoordX, CoordY, CoordZ;
  int32_t  bTCSet;
  float    TCU, TCV, TCW;
  ppchar   Desc[72];
  int32_t  bUse;
} PointSelDesc;

typedef struct {            /* PD_3DModelSubMeshInfo, name 8-bit in both builds: 120 bytes */
  uint32_t iSubMesh;
  char     Name[72];
  int32_t  bUse, bCCW, bTCSet, bPtColor;
  int32_t  tPrimitives;     /* MeshPrimitiveTyp: 4 = Triangles */
  uint64_t qPrimitives, qPts, qIdx;
} PD_3DModelSubMeshInfo;

typedef struct {            /* 32 bytes */
  int32_t bShowTex, bWireFrameMesh, bUseZBuffer, tCullMode;
  float   PtSelImgSz;
  int32_t MarkerPtLevel, TwistedDefaultPose, ShowOrigin;
} SceneGraph_DrawDesc;

typedef struct {            /* PD_3DModelParam, passed by value: 2144 (W) / 1120 bytes */
  int32_t tSurface;         /* SurfaceTyp: 0 Unspecific, 1 Planar_Plane, 2 Round_Cave, 3 Dome, 4 Panadome,
                               5 Arbitrary (model file), 6 Dome_Equirectangular, 7 Cone, 8 Disc */
  ppchar  strFileName[1024];
  int32_t bOutside;
  float   Radius, Radius2;
  float   vDim[2], vAngleDlt[2], vAngleLTRB[4], vAngleLatFL[2], vDimDlt[2];
  int32_t ModelUse_CntSpaceW, ModelUse_CntSpaceH, ModelUse_ForceCulMode;
  float   ModelUse_ScaleFactor;
  int32_t bModelUse_SuppressRootTransform, bModelUse_TC_Normalize, bModelUse_TC_Invert_U, bModelUse_TC_Invert_V;
} PD_3DModelParam;

typedef struct {            /* NMHDR + point id: 32 bytes */
  void*     hwndFrom;
  uintptr_t idFrom;
  uint32_t  code;
  uint64_t  PtID;
} SceneGraph_NMHDR;

#ifdef __cplusplus
extern "C" {
#endif
/* 1: *phWndGL = child window of hWndParent (Windows) / a token (elsewhere); 0: failed */
PP_API int CreateNativeGLWnd(void** phWndGL, int x, int y, int cx, int cy, void* hWndParent, uint32_t id);
/* 1: moved/resized (bHide hides it, bRepaint repaints); 0: no window */
PP_API int ChangeNativeGLWnd(int x, int y, int cx, int cy, int bHide, int bRepaint);
/* 1: destroyed (bFreeModel also drops model and point list); 0: no window */
PP_API int DestroyNativeGLWnd(int bFreeModel);
/* 1: a rectangle was stored by SetParentWndRect (wndState = System.Windows.WindowState); 0: none */
PP_API int GetParentWndRect(int* wndState, double* l, double* t, double* w, double* h);
/* 1 */
PP_API int SetParentWndRect(int wndState, double l, double t, double w, double h);
/* 1 */
PP_API int GetDrawDesc(SceneGraph_DrawDesc* d);
/* 1 */
PP_API int SetDrawDesc(const SceneGraph_DrawDesc* d);
/* 1: l = char list (8-bit XML text of pose and draw description) */
PP_API int GetViewConfigXml(SimpleDataList* l);
/* 1: read; 0: no known attribute in xml */
PP_API int SetViewConfigXml(const ppchar* xml);
/* 1: from now on a left click in the GL window picks (Windows): a listed point near it (PP_NM_POINT_CHANGED)
   or the nearest model vertex as a new point (PP_NM_POINT_ADD) */
PP_API int Activate3DPointSel(void);
/* 1: model generated (point list cleared), *modelID set; 0: failed (e.g. no OBJ vertices).
   defaultPath (may be null) resolves a relative model file name. */
PP_API int Generate3DModel(uint32_t* modelID, PD_3DModelParam param, const ppchar* defaultPath);
/* 1: model generated from configFile (key=value lines: Surface, File, Radius, Radius2, Width, Height,
   AngleW, AngleH, Outside) and/or generator ccsName (a SurfaceTyp name); 0: failed */
PP_API int Load3DModel(uint32_t* modelID, const ppchar* configFile, const ppchar* ccsName, const ppchar* defaultPath);
/* 1: l = PD_3DModelSubMeshInfo list; 0: unknown model */
PP_API int Get3DModelSubMeshInfo(SimpleDataList* l, uint32_t modelID);
/* 1: use flag set; 0: unknown model / index */
PP_API int Change3DModelSubMeshUsage(uint32_t meshIdx, uint32_t modelID, int bUse);
/* 1: l = char list, CSV of use flags in sub-mesh order ("1,0,1"); 0: unknown model */
PP_API int Get3DModelSubMeshSelCSV(SimpleDataList* l, uint32_t modelID);
/* 1: use flags set from a NUL-terminated 8-bit CSV as above; 0: unknown model / no csv */
PP_API int Set3DModelSubMeshSelCSV(const char* csv, uint32_t modelID);
/* 1: every list handed out is released, *l zeroed */
PP_API int ClearDynDataList(SimpleDataList* l);
/* 1: point list replaced (size 0 clears), PP_NM_NEW_LIST sent; 0: other element type */
PP_API int Set3DPointSelDescList(const SimpleDataList* l);
/* 1: l = PointSelDesc list (copy); 0: no model */
PP_API int Get3DPointSelDescList(SimpleDataList* l);
/* 1: point list replaced by count points, PP_NM_NEW_LIST sent */
PP_API int Set3DPointSelDescArray(const PointSelDesc* pts, uint64_t count);
/* 1: point id overwritten by *d (id kept, no notice); 0: unknown id */
PP_API int Set3DPointSelDesc(const PointSelDesc* d, uint64_t id);
/* 1: *d = point id; 0: unknown id */
PP_API int Get3DPointSelDesc(uint64_t id, PointSelDesc* d);
/* 1: removed, PP_NM_POINT_REMOVE sent with PtID = id; 0: unknown id */
PP_API int DeleteSelectedPoint(uint64_t id);
/* 1: point list read from the INI point file, PP_NM_NEW_LIST sent; 0: cannot read */
PP_API int Load3DPointSelDescListFromFile(const ppchar* path);
/* 1: point list written as INI point file; 0: cannot write */
PP_API int Save3DPointSelDescListToFile(const ppchar* path);
/* 1: readable file kept as texture; 0: cannot read */
PP_API int Set3DModelTexFromFile(const ppchar* path);
/* 1 */
PP_API int Reset3DModelTex(void);
/* 1 */
PP_API int SetDefaultViewPose(int bTwisted);
/* 1 and *n = model vertex count (> 0); 0 and *n = 0 without model vertices */
PP_API int CanGenerate3DModelMarkerPoints(int* n);
/* count of marker points (level 1..4: up to 8, 32, 128, 512 vertices, evenly spaced) replacing the
   point list, PP_NM_NEW_LIST sent; 0: no model */
PP_API int Generate3DModelMarkerPoints(int level);
#ifdef __cplusplus
}
#endif
#endif
