/* Stand-in for the native design engine "ProjectDesignerDll" (called only through PDProxy.DllProxy).
   It holds the design in memory (items, areas, parameter groups, parameters, interfaces, transfers,
   per-surface 3D data), reports every change to the registered callback, loads and saves its own
   plain text .pd format and computes the design problem flags. It holds no licence and no network
   client is ever online. Every function returns 0 or one of the PD_E_* error codes. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <stddef.h>
#include <time.h>

#ifdef _WIN32
#define PD_API(r) __declspec(dllexport) r __stdcall
#define PD_CB __stdcall
#else
#define PD_API(r) __attribute__((visibility("default"))) r
#define PD_CB
#endif

enum { PD_OK, PD_E_ARG, PD_E_NOT_FOUND, PD_E_NOT_ALLOWED, PD_E_FILE, PD_E_FORMAT, PD_E_VALUE, PD_E_NO_DATA,
       PD_E_NO_CLIENT, PD_E_INVALID_MODEL, PD_E_SIGNAL, PD_E_SAME_ITEM, PD_E_LINKED };

/* layouts of the PDProxy structs (8-bit text) */
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } PD_GUID;
typedef struct { int32_t tEl; uint64_t ListSz; void* ListPtr; } PD_SimpleDataList;
typedef struct { int32_t tEvent, iErr, fParam; PD_GUID Guid; int32_t Id, Id2, iTyp; } PD_NotifyEvent;
typedef struct { int32_t ID, tSemantic, fSettings; } PD_ElementInfo_Common;
typedef struct { int32_t ID, tSemantic, fSettings, LinkID, tValParam; char strVal[1024]; } PD_ParamValueStr;
typedef struct { PD_GUID Guid; int32_t tItem, tSignal; PD_GUID GuidOut, GuidIn; } PD_ElementInfo_Transfer;
typedef struct { uint32_t ID; char IP[72]; PD_GUID AssignedItemGUID; } PD_NetClient_Info;
typedef struct { int32_t qLicense, qDaysLeft, bIsDemo; } PD_NetClient_Lic_Info;
typedef struct {
  int32_t tSurface; char FileName[1024]; int32_t bOutside; float Radius, Radius2;
  float vDim[2], vAngleDlt[2], vAngleLTRB[4], vAngleLatFL[2], vDimDlt[2];
  int32_t CntSpaceW, CntSpaceH, ForceCulMode; float ScaleFactor;
  int32_t bSuppressRoot, bTCNormalize, bTCInvertU, bTCInvertV;
} PD_3DModelParam;
typedef struct { uint64_t ID; int32_t iPt; float X, Y, Z; int32_t bTCSet; float U, V, W; char Desc[72]; int32_t bUse; } PD_3DModelPoint;
typedef void (PD_CB *EventNotifyCB)(PD_NotifyEvent* lEvent, uint64_t qEvent, void* pArgs);

/* PD_SimpleDataList.ElementTyp */
enum { EL_GUID = 2, EL_INFO_COMMON = 4, EL_VALUE_STR_PARAM = 6, EL_INFO_NETCLIENT = 8, EL_CHAR_LIST = 10, EL_POINTS_3DMODEL = 13, EL_CSV_INTEGER = 15 };
/* NotifyEvent, NotifyEventDataFlag */
enum { NE_DESIGN_NEW = 1, NE_ITEM_CREATED = 2, NE_ITEM_DESTROYED = 3, NE_PARAM_CHANGED = 9, NE_AREA_CHANGED = 13 };
enum { NF_GUID = 1, NF_ID = 2, NF_TYP = 4, NF_ID2 = 8 };
/* ItemTyp */
enum { IT_COMPUTER = 1, IT_PROJECTOR, IT_DISPLAY, IT_CAMERA, IT_TR_IMAGE = 6, IT_TR_LIGHT, IT_IF_IMG_IN, IT_IF_IMG_OUT,
       IT_IF_LIGHT_IN, IT_IF_LIGHT_OUT, IT_IF_NETWORK, IT_SURFACE, IT_TR_NETWORK, IT_EYE_POINT, IT_IF_DATA_IN,
       IT_IF_DATA_OUT, IT_TR_DATA, IT_EXPORT = 21 };
/* ItemAreaTyp */
enum { AT_VIEW = 1, AT_COMMON, AT_EXPLICIT_IMAGE_DEVICE, AT_IMG_IN, AT_IMG_OUT, AT_LIGHT_IN, AT_LIGHT_OUT, AT_NETWORK,
       AT_DESKTOP_DISPLAYS, AT_SURFACE_DEFINE, AT_EYEPOINT_POSE = 14, AT_HELPER_DATA = 16, AT_SURFACE_TYP0 = 16 };
enum { AF_ITEM_ADD = 1, AF_ITEM_REMOVE = 2, AF_HIDDEN = 4, AF_ADD_REMOVE = 3 };
/* ParamGroupTyp */
enum { GT_IMAGE = 1, GT_IMAGE_SIGNAL_PLUG = 3, GT_ITEM_VIEW, GT_ITEM_DESCRIPTION, GT_IP, GT_DESKTOP_DISPLAY, GT_SURFACE_COMMON,
       GT_SURFACE_PLANAR, GT_MODEL3D_PARAM_USE = 13, GT_EYEPOINT_POSE, GT_ITEM_TEXT, GT_SURFACE_PANADOME, GT_SURFACE_DOME,
       GT_SURFACE_ROUNDCAVE, GT_SOURCE_SPLIT_POS, GT_ITEM_DESCRIPTION_COMPUTER, GT_MONITOR_PANEL, GT_EXPORT_EXCLUDE = 23,
       GT_EXPORT_DISPLAY_SPLIT, GT_EXPORT_MAPPING_SPECIAL, GT_EXPORT_SPECIAL, GT_EXPORT_GRID, GT_EXPORT_ADDON, GT_EXPORT_DESTINATION,
       GT_EXPORT_DESTINATION_ADDON, GT_EXPORT_TRANSFER, GT_EXPORT_TRANSFER_REMOTE, GT_EXPORT_AUTOSTART, GT_EXPORT_SPECIAL_API,
       GT_EXPORT_MAPPING_VCNT, GT_EXPORT_MPCDI = 37, GT_EXPORT_BLEND_SPECIAL = 40, GT_EXPORT_TRIANGULATION,
       GT_SURFACE_DOME_EQUI = 43, GT_SURFACE_CONE, GT_SURFACE_DISC };
enum { GF_INHERIT_FROM_INSIDE = 1 };
enum { PF_MARK_CHANGED = 32 };
/* ParamTyp */
enum { PT_PX_WIDTH = 1, PT_PX_HEIGHT = 2, PT_IMAGE_SIGNAL_PLUG = 5, PT_NAME = 10, PT_IP_ADDRESS, PT_PX_POS_X, PT_PX_POS_Y,
       PT_SPLIT_ROWS, PT_SPLIT_COLS, PT_SURFACE_TYP,
       PT_OUTSIDE_MODEL, PT_RADIUS, PT_WIDTH, PT_HEIGHT, PT_ANGLE_DLT_H, PT_ANGLE_DLT_V, PT_ANGLE_L, PT_ANGLE_R, PT_ANGLE_T,
       PT_ANGLE_B, PT_LAT_FIRST, PT_LAT_LAST, PT_DLT_WIDTH, PT_DLT_HEIGHT, PT_FILENAME, PT_EYE_X = 33, PT_EYE_Y, PT_EYE_Z,
       PT_CULL_MODE = 47, PT_SCALE, PT_SUPPRESS_ROOT, PT_TC_NORMALIZE, PT_TC_INVERT_U, PT_TC_INVERT_V, PT_TEXT,
       PT_NO_WARP = 60, PT_NO_BLEND, PT_NO_MASK, PT_NO_BLACKLEVEL, PT_EXPORT_TO_MASTER, PT_SPLITS_KEEP, PT_SPLITS_BLANK_UNUSED,
       PT_EXPORT_WARP_3D, PT_VC_RECTANGLE, PT_FILENAME_EXACT, PT_GRID_ROWS, PT_GRID_COLUMNS, PT_PROJECTOR_GAMMA,
       PT_DESTINATION_PATH, PT_FILE_PREFIX, PT_EXPORT_FORMAT, PT_NO_VC, PT_SPLITS_SCALE, PT_EXT_DEFINITION_FILE, PT_SILENT,
       PT_NO_AUTO_FILE_CREATION, PT_USE_BASE_DATA_PATH, PT_POST_PROCESS, PT_FILE_TRANSFER = 84, PT_FILE_BACKUP,
       PT_NATIVE_WARP = 89, PT_NW_TESSELATION = 92, PT_APPLY_ON_STARTUP, PT_SECOND_WAIT, PT_MERGE_ALL, PT_SECOND_ACCESS,
       PT_LINK_DESTINATION, PT_LINK_DESCRIPTION, PT_FILE_TRANSFER_ALL, PT_MPCDI_FORWARD = 103, PT_MPCDI_TOPDOWN,
       PT_MPCDI_DISPLAY_SIZE, PT_MPCDI_SEPARATE_FILE, PT_MPCDI_ROTATE, PT_CNTSPACE_BLENDING = 119, PT_FORMAT_SPEZIALIZE,
       PT_APPLY_ON_STARTUP_CONFIRM = 128, PT_NW_FEATURE_WARP, PT_NW_FEATURE_BLEND, PT_NW_FEATURE_NO_WARP_SCALE, PT_IMAGE_FORMAT = 133,
       PT_ADAPTIVE_TRIANGULATION, PT_CALC_BLEND, PT_MPCDI_UNPACKED = 137, PT_MPCDI_NOSUBDIR, PT_INDEX = 140, PT_RADIUS2 = 148,
       PT_MASKED_BLACKLEVEL = 150 };
/* ParamValTyp */
enum { VT_I32 = 3, VT_F32 = 9, VT_BOOL = 13, VT_STR = 14 };
/* DesignProblemFlag */
enum { DP_LICENSE = 1, DP_NO_DISPLAY = 2, DP_NO_CAMERA = 4, DP_NO_CANVAS = 8, DP_NO_VALID_IP = 16, DP_INVALID_MODEL = 32 };

/* ---- Catalogue ---- */
typedef struct { int t, vt; const char* def; } CP;
typedef struct { int t; const CP* p; } CG;
typedef struct { int t, f, tIf, qIf; const CG* g; } CA;
typedef struct { int t, maxQ; const char* label; const CA* a; } CI;

#define CP_SW(t) { t, VT_BOOL, "0" }
#define CP_I32(t) { t, VT_I32, "0" }
#define CP_STR(t) { t, VT_STR, "" }
static const CP cpView[] = { CP_I32(PT_PX_POS_X), CP_I32(PT_PX_POS_Y), { 0 } };
static const CP cpDesktop[] = { CP_I32(PT_PX_POS_X), CP_I32(PT_PX_POS_Y), { PT_PX_WIDTH, VT_I32, "1920" }, { PT_PX_HEIGHT, VT_I32, "1080" },
  { PT_SPLIT_ROWS, VT_I32, "1" }, { PT_SPLIT_COLS, VT_I32, "1" }, { 0 } };
static const CP cpSplitPos[] = { { PT_INDEX, VT_I32, "-1" }, CP_I32(PT_SPLIT_ROWS), CP_I32(PT_SPLIT_COLS), { 0 } };
static const CP cpName[] = { { PT_NAME, VT_STR, "" }, { 0 } };
static const CP cpImage[] = { { PT_PX_WIDTH, VT_I32, "1920" }, { PT_PX_HEIGHT, VT_I32, "1080" }, { 0 } };
static const CP cpPlug[] = { { PT_IMAGE_SIGNAL_PLUG, VT_I32, "1" }, { 0 } };
static const CP cpIP[] = { { PT_IP_ADDRESS, VT_STR, "" }, { 0 } };
static const CP cpPanel[] = { { PT_WIDTH, VT_F32, "600" }, { PT_HEIGHT, VT_F32, "340" }, { 0 } };
static const CP cpSurface[] = { { PT_SURFACE_TYP, VT_I32, "1" }, { PT_OUTSIDE_MODEL, VT_BOOL, "0" }, { PT_CALC_BLEND, VT_BOOL, "0" }, { 0 } };
static const CP cpModel[] = { { PT_FILENAME, VT_STR, "" }, { PT_CULL_MODE, VT_I32, "0" }, { PT_SCALE, VT_F32, "1" },
  { PT_PX_WIDTH, VT_I32, "3072" }, { PT_PX_HEIGHT, VT_I32, "3072" }, { PT_SUPPRESS_ROOT, VT_BOOL, "1" },
  { PT_TC_NORMALIZE, VT_BOOL, "1" }, { PT_TC_INVERT_U, VT_BOOL, "0" }, { PT_TC_INVERT_V, VT_BOOL, "0" }, { 0 } };
static const CP cpPlanar[] = { { PT_WIDTH, VT_F32, "4000" }, { PT_HEIGHT, VT_F32, "2250" }, { 0 } };
static const CP cpCave[] = { { PT_RADIUS, VT_F32, "3000" }, { PT_HEIGHT, VT_F32, "2500" }, { PT_ANGLE_DLT_H, VT_F32, "180" }, { 0 } };
static const CP cpDome[] = { { PT_RADIUS, VT_F32, "5000" }, { PT_ANGLE_DLT_H, VT_F32, "180" }, { PT_ANGLE_DLT_V, VT_F32, "90" }, { 0 } };
static const CP cpPanadome[] = { { PT_RADIUS, VT_F32, "5000" }, { PT_ANGLE_L, VT_F32, "-90" }, { PT_ANGLE_T, VT_F32, "60" },
  { PT_ANGLE_R, VT_F32, "90" }, { PT_ANGLE_B, VT_F32, "-10" }, { 0 } };
static const CP cpEqui[] = { { PT_RADIUS, VT_F32, "5000" }, { PT_LAT_FIRST, VT_F32, "0" }, { PT_LAT_LAST, VT_F32, "90" }, { 0 } };
static const CP cpCone[] = { { PT_RADIUS, VT_F32, "3000" }, { PT_RADIUS2, VT_F32, "1000" }, { PT_HEIGHT, VT_F32, "2000" }, { 0 } };
static const CP cpDisc[] = { { PT_RADIUS, VT_F32, "3000" }, { PT_RADIUS2, VT_F32, "0" }, { 0 } };
static const CP cpEye[] = { { PT_EYE_X, VT_F32, "0" }, { PT_EYE_Y, VT_F32, "0" }, { PT_EYE_Z, VT_F32, "0" }, { 0 } };
static const CP cpExport[] = { { PT_EXPORT_FORMAT, VT_I32, "19" }, { PT_IMAGE_FORMAT, VT_I32, "0" },
  { PT_DESTINATION_PATH, VT_STR, "" }, { PT_FILE_PREFIX, VT_STR, "" }, { 0 } };
static const CP cpText[] = { { PT_TEXT, VT_STR, "" }, { 0 } };
static const CP cpExclude[] = { CP_SW(PT_NO_WARP), CP_SW(PT_NO_BLEND), CP_SW(PT_NO_MASK), CP_SW(PT_NO_BLACKLEVEL), { 0 } };
static const CP cpDisplaySplit[] = { CP_SW(PT_SPLITS_KEEP), CP_SW(PT_SPLITS_BLANK_UNUSED), CP_SW(PT_SPLITS_SCALE), { 0 } };
static const CP cpMappingVCnt[] = { CP_SW(PT_VC_RECTANGLE), CP_SW(PT_NO_VC), { 0 } };
static const CP cpMappingSpecial[] = { CP_SW(PT_EXPORT_WARP_3D), CP_SW(PT_EXPORT_TO_MASTER), { 0 } };
static const CP cpSpecial[] = { CP_SW(PT_FILENAME_EXACT), CP_SW(PT_EXT_DEFINITION_FILE), CP_SW(PT_SILENT), CP_SW(PT_PROJECTOR_GAMMA), { 0 } };
static const CP cpGrid[] = { CP_I32(PT_GRID_ROWS), CP_I32(PT_GRID_COLUMNS), { 0 } };
static const CP cpAddon[] = { CP_SW(PT_POST_PROCESS), CP_I32(PT_FORMAT_SPEZIALIZE), { 0 } };
static const CP cpDestAddon[] = { CP_SW(PT_NO_AUTO_FILE_CREATION), CP_SW(PT_USE_BASE_DATA_PATH), CP_SW(PT_MERGE_ALL), { 0 } };
static const CP cpTransfer[] = { CP_SW(PT_FILE_TRANSFER), CP_SW(PT_FILE_BACKUP), CP_SW(PT_FILE_TRANSFER_ALL), CP_I32(PT_SECOND_ACCESS), { 0 } };
static const CP cpTransferRemote[] = { CP_STR(PT_LINK_DESTINATION), CP_STR(PT_LINK_DESCRIPTION), { 0 } };
static const CP cpAutoStart[] = { CP_SW(PT_APPLY_ON_STARTUP), CP_SW(PT_APPLY_ON_STARTUP_CONFIRM), CP_I32(PT_SECOND_WAIT), { 0 } };
static const CP cpSpecialAPI[] = { CP_SW(PT_NATIVE_WARP), CP_SW(PT_NW_FEATURE_WARP), CP_SW(PT_NW_FEATURE_BLEND),
  CP_SW(PT_NW_FEATURE_NO_WARP_SCALE), CP_I32(PT_NW_TESSELATION), { 0 } };
static const CP cpMPCDI[] = { CP_SW(PT_MPCDI_FORWARD), CP_SW(PT_MPCDI_TOPDOWN), CP_SW(PT_MPCDI_DISPLAY_SIZE), CP_SW(PT_MPCDI_SEPARATE_FILE),
  CP_SW(PT_MPCDI_ROTATE), CP_SW(PT_MPCDI_UNPACKED), CP_SW(PT_MPCDI_NOSUBDIR), { 0 } };
static const CP cpBlendSpecial[] = { CP_SW(PT_CNTSPACE_BLENDING), CP_SW(PT_MASKED_BLACKLEVEL), { 0 } };
static const CP cpTriangulation[] = { CP_SW(PT_ADAPTIVE_TRIANGULATION), { 0 } };

static const CG cgView[] = { { GT_ITEM_VIEW, cpView }, { 0 } };
static const CG cgDesktop[] = { { GT_DESKTOP_DISPLAY, cpDesktop }, { 0 } };
static const CG cgDesc[] = { { GT_ITEM_DESCRIPTION, cpName }, { 0 } };
static const CG cgDescComputer[] = { { GT_ITEM_DESCRIPTION_COMPUTER, cpName }, { 0 } };
static const CG cgImgIn[] = { { GT_IMAGE, cpImage }, { GT_IMAGE_SIGNAL_PLUG, cpPlug }, { 0 } };
static const CG cgImgOut[] = { { GT_IMAGE, cpImage }, { GT_SOURCE_SPLIT_POS, cpSplitPos }, { 0 } };
static const CG cgIP[] = { { GT_IP, cpIP }, { 0 } };
static const CG cgPanel[] = { { GT_MONITOR_PANEL, cpPanel }, { 0 } };
static const CG cgSurface[] = { { GT_SURFACE_COMMON, cpSurface }, { GT_MODEL3D_PARAM_USE, cpModel }, { 0 } };
static const CG cgPlanar[] = { { GT_SURFACE_PLANAR, cpPlanar }, { 0 } };
static const CG cgCave[] = { { GT_SURFACE_ROUNDCAVE, cpCave }, { 0 } };
static const CG cgDome[] = { { GT_SURFACE_DOME, cpDome }, { 0 } };
static const CG cgPanadome[] = { { GT_SURFACE_PANADOME, cpPanadome }, { 0 } };
static const CG cgEqui[] = { { GT_SURFACE_DOME_EQUI, cpEqui }, { 0 } };
static const CG cgCone[] = { { GT_SURFACE_CONE, cpCone }, { 0 } };
static const CG cgDisc[] = { { GT_SURFACE_DISC, cpDisc }, { 0 } };
static const CG cgEye[] = { { GT_EYEPOINT_POSE, cpEye }, { 0 } };
static const CG cgExport[] = { { GT_EXPORT_EXCLUDE, cpExclude }, { GT_EXPORT_DISPLAY_SPLIT, cpDisplaySplit },
  { GT_EXPORT_MAPPING_VCNT, cpMappingVCnt }, { GT_EXPORT_MAPPING_SPECIAL, cpMappingSpecial }, { GT_EXPORT_SPECIAL, cpSpecial },
  { GT_EXPORT_GRID, cpGrid }, { GT_EXPORT_ADDON, cpAddon }, { GT_EXPORT_DESTINATION, cpExport }, { GT_EXPORT_DESTINATION_ADDON, cpDestAddon },
  { GT_EXPORT_TRANSFER, cpTransfer }, { GT_EXPORT_TRANSFER_REMOTE, cpTransferRemote }, { GT_EXPORT_AUTOSTART, cpAutoStart },
  { GT_EXPORT_SPECIAL_API, cpSpecialAPI }, { GT_EXPORT_MPCDI, cpMPCDI }, { GT_EXPORT_BLEND_SPECIAL, cpBlendSpecial },
  { GT_EXPORT_TRIANGULATION, cpTriangulation }, { GT_ITEM_TEXT, cpText }, { 0 } };

static const CA caNone[] = { { 0 } };
static const CA caComputer[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDescComputer },
  { AT_NETWORK, AF_ADD_REMOVE, IT_IF_NETWORK, 1, NULL }, { AT_DESKTOP_DISPLAYS, 0, 0, 0, NULL }, { AT_IMG_OUT, AF_ADD_REMOVE, IT_IF_IMG_OUT, 1, NULL }, { 0 } };
static const CA caProjector[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDesc }, { AT_IMG_IN, 0, IT_IF_IMG_IN, 1, NULL },
  { AT_LIGHT_OUT, AF_ADD_REMOVE, IT_IF_LIGHT_OUT, 1, NULL }, { 0 } };
static const CA caDisplay[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDesc }, { AT_EXPLICIT_IMAGE_DEVICE, 0, 0, 0, cgPanel },
  { AT_IMG_IN, 0, IT_IF_IMG_IN, 1, NULL }, { 0 } };
static const CA caCamera[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDesc },
  { AT_NETWORK, AF_ADD_REMOVE, IT_IF_NETWORK, 1, NULL }, { AT_LIGHT_IN, AF_ADD_REMOVE, IT_IF_LIGHT_IN, 1, NULL }, { 0 } };
static const CA caSurface[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDesc }, { AT_SURFACE_DEFINE, 0, 0, 0, cgSurface },
  { AT_SURFACE_TYP0 + 1, 0, 0, 0, cgPlanar }, { AT_SURFACE_TYP0 + 2, AF_HIDDEN, 0, 0, cgCave },
  { AT_SURFACE_TYP0 + 3, AF_HIDDEN, 0, 0, cgDome }, { AT_SURFACE_TYP0 + 4, AF_HIDDEN, 0, 0, cgPanadome },
  { AT_SURFACE_TYP0 + 6, AF_HIDDEN, 0, 0, cgEqui }, { AT_SURFACE_TYP0 + 7, AF_HIDDEN, 0, 0, cgCone },
  { AT_SURFACE_TYP0 + 8, AF_HIDDEN, 0, 0, cgDisc }, { AT_LIGHT_IN, AF_ADD_REMOVE, IT_IF_LIGHT_IN, 1, NULL },
  { AT_LIGHT_OUT, AF_ADD_REMOVE, IT_IF_LIGHT_OUT, 0, NULL }, { 0 } };
static const CA caEye[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDesc }, { AT_EYEPOINT_POSE, 0, 0, 0, cgEye }, { 0 } };
static const CA caExport[] = { { AT_VIEW, 0, 0, 0, cgView }, { AT_COMMON, 0, 0, 0, cgDesc }, { AT_HELPER_DATA, 0, 0, 0, cgExport }, { 0 } };
static const CA caIfImgIn[] = { { AT_IMG_IN, 0, 0, 0, cgImgIn }, { 0 } };
static const CA caIfImgOut[] = { { AT_IMG_OUT, 0, 0, 0, cgImgOut }, { 0 } };
static const CA caIfNetwork[] = { { AT_NETWORK, 0, 0, 0, cgIP }, { 0 } };

/* maxQ: 0 = any number, -1 = not created on its own (interfaces, transfers) */
static const CI cCatalogue[] = {
  { IT_COMPUTER, 0, "Computer", caComputer }, { IT_PROJECTOR, 0, "Projector", caProjector },
  { IT_DISPLAY, 0, "Monitor", caDisplay }, { IT_CAMERA, 0, "Camera", caCamera }, { IT_SURFACE, 0, "Surface", caSurface },
  { IT_EYE_POINT, 1, "Eye Point", caEye }, { IT_EXPORT, 1, "Export", caExport },
  { IT_IF_IMG_IN, -1, "", caIfImgIn }, { IT_IF_IMG_OUT, -1, "", caIfImgOut }, { IT_IF_NETWORK, -1, "", caIfNetwork },
  { IT_IF_LIGHT_IN, -1, "", caNone }, { IT_IF_LIGHT_OUT, -1, "", caNone }, { IT_IF_DATA_IN, -1, "", caNone },
  { IT_IF_DATA_OUT, -1, "", caNone }, { IT_TR_IMAGE, -1, "", caNone }, { IT_TR_LIGHT, -1, "", caNone },
  { IT_TR_NETWORK, -1, "", caNone }, { IT_TR_DATA, -1, "", caNone }, { 0 } };

/* ---- Design ---- */
typedef struct { int id, t, f, vt; const char* def; char v[1024]; } Param;
typedef struct { int id, t, q, fid; Param* p; } Group;  /* fid: its ID in the file it was loaded from */
typedef struct { int id, t, f, tIf, q; Group* g; } Area;
typedef struct {
  PD_GUID g, par; int t, parArea, q; Area* a;
  PD_GUID gOut, gIn;                        /* transfers */
  char* csv; PD_3DModelPoint* pts; uint64_t qPts;  /* surfaces */
} Item;
typedef struct { PD_GUID g; int x, y, w, h; uint32_t ms; char sShort[72], sSrc[256]; } Ident;
typedef struct { Item** it; int q, cap, nextId; char* view; char target[256]; char file[1024]; Ident* id; int qId; } Design;

static Design* D;
static EventNotifyCB g_cb;
static void* g_cbArgs;
static PD_NotifyEvent* g_aEv;
static int g_qEv, g_capEv;
/* net clients online: none are ever found, so the table stays empty */
static struct { PD_NetClient_Info i; PD_NetClient_Lic_Info l; }* g_aClient;
static int g_qClient;

static const PD_GUID cGuidZero;
static char* str_dup( const char* s )
{
  char* p = (char*)malloc( strlen( s ) + 1 );
  return( strcpy( p, s ) );
}
static int guid_eq( const PD_GUID* a, const PD_GUID* b ) { return( memcmp( a, b, sizeof( PD_GUID ) ) == 0 ); }
static PD_GUID guid_new( void )
{
  static uint64_t s;
  PD_GUID g; uint8_t* p = (uint8_t*)&g;
  if( s == 0 ) { s = ((uint64_t)time( NULL ) << 20) ^ (uint64_t)clock() ^ (uint64_t)(uintptr_t)&g ^ 0x9E3779B97F4A7C15ull; }
  for( int i = 0; i < 16; ++i ) {
    s ^= s >> 12; s ^= s << 25; s ^= s >> 27;
    p[i] = (uint8_t)((s * 0x2545F4914F6CDD1Dull) >> 56);
  }
  g.d3 = (uint16_t)((g.d3 & 0x0fff) | 0x4000);
  g.d4[0] = (uint8_t)((g.d4[0] & 0x3f) | 0x80);
  return( g );
}
static void guid_str( const PD_GUID* g, char* s )
{
  sprintf( s, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x", (unsigned)g->d1, g->d2, g->d3, g->d4[0], g->d4[1],
           g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7] );
}
static int guid_parse( const char* s, PD_GUID* g )
{
  unsigned a, b, c, d[8];
  if( (s[0] == '-') && (s[1] == 0) ) { *g = cGuidZero; return( 1 ); }
  if( sscanf( s, "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x", &a, &b, &c, &d[0], &d[1], &d[2], &d[3], &d[4], &d[5], &d[6], &d[7] ) != 11 ) { return( 0 ); }
  g->d1 = a; g->d2 = (uint16_t)b; g->d3 = (uint16_t)c;
  for( int i = 0; i < 8; ++i ) { g->d4[i] = (uint8_t)d[i]; }
  return( 1 );
}

static const CI* cat_item( int t )
{
  for( const CI* c = cCatalogue; c->t; ++c ) { if( c->t == t ) { return( c ); } }
  return( NULL );
}
static int is_if( int t ) { return( (t >= IT_IF_IMG_IN && t <= IT_IF_NETWORK) || t == IT_IF_DATA_IN || t == IT_IF_DATA_OUT ); }
static int is_tr( int t ) { return( t == IT_TR_IMAGE || t == IT_TR_LIGHT || t == IT_TR_NETWORK || t == IT_TR_DATA ); }
/* SignalDirectionFlag: In = 1, Out = 2 */
static int if_dir( int t )
{
  if( t == IT_IF_NETWORK ) { return( 3 ); }
  return( (t == IT_IF_IMG_IN || t == IT_IF_LIGHT_IN || t == IT_IF_DATA_IN) ? 1 : 2 );
}
/* SignalClassTyp: Image 1, Light 2, Network 5, Data 6 */
static int if_class( int t )
{
  switch( t ) {
    case IT_IF_IMG_IN: case IT_IF_IMG_OUT: return( 1 );
    case IT_IF_LIGHT_IN: case IT_IF_LIGHT_OUT: return( 2 );
    case IT_IF_NETWORK: return( 5 );
  }
  return( 6 );
}
static int tr_typ( int tSignal )
{
  return( (tSignal == 1) ? IT_TR_IMAGE : (tSignal == 2) ? IT_TR_LIGHT : (tSignal == 5) ? IT_TR_NETWORK : IT_TR_DATA );
}

static Design* design( void )
{
  if( D == NULL ) {
    D = (Design*)calloc( 1, sizeof( Design ) );
    D->nextId = 1;
  }
  return( D );
}
static void item_free( Item* it )
{
  for( int a = 0; a < it->q; ++a ) {
    for( int g = 0; g < it->a[a].q; ++g ) { free( it->a[a].g[g].p ); }
    free( it->a[a].g );
  }
  free( it->a ); free( it->csv ); free( it->pts ); free( it );
}
static void design_free( Design* d )
{
  if( d == NULL ) { return; }
  for( int i = 0; i < d->q; ++i ) { item_free( d->it[i] ); }
  free( d->it ); free( d->view ); free( d->id ); free( d );
}

static void ev( int tEvent, int f, const PD_GUID* g, int id, int id2, int typ )
{
  PD_NotifyEvent* e;
  if( g_qEv == g_capEv ) {
    g_capEv = g_capEv ? g_capEv * 2 : 16;
    g_aEv = (PD_NotifyEvent*)realloc( g_aEv, g_capEv * sizeof( PD_NotifyEvent ) );
  }
  e = &g_aEv[g_qEv++];
  memset( e, 0, sizeof( *e ) );
  e->tEvent = tEvent; e->fParam = f; e->Id = id; e->Id2 = id2; e->iTyp = typ;
  if( g ) { e->Guid = *g; }
}
static void ev_flush( void )
{
  PD_NotifyEvent* l = g_aEv;
  int q = g_qEv;
  g_aEv = NULL; g_qEv = g_capEv = 0;
  if( g_cb && (q > 0) ) { g_cb( l, (uint64_t)q, g_cbArgs ); }
  free( l );
}

static Item* item_find( Design* d, const PD_GUID* g )
{
  for( int i = 0; i < d->q; ++i ) { if( guid_eq( &d->it[i]->g, g ) ) { return( d->it[i] ); } }
  return( NULL );
}
static Area* area_find( Item* it, int id )
{
  for( int a = 0; a < it->q; ++a ) { if( it->a[a].id == id ) { return( &it->a[a] ); } }
  return( NULL );
}
static Area* area_typ( Item* it, int t )
{
  for( int a = 0; a < it->q; ++a ) { if( it->a[a].t == t ) { return( &it->a[a] ); } }
  return( NULL );
}
static Item* item_parent( Design* d, Item* it ) { return( is_if( it->t ) ? item_find( d, &it->par ) : NULL ); }
/* the group with this id in the item or, inherited, in one of its interfaces */
static Group* group_find( Design* d, Item* it, int id, Item** ppOwner )
{
  for( int a = 0; a < it->q; ++a ) {
    for( int g = 0; g < it->a[a].q; ++g ) {
      if( it->a[a].g[g].id == id ) { *ppOwner = it; return( &it->a[a].g[g] ); }
    }
  }
  for( int i = 0; i < d->q; ++i ) {
    if( is_if( d->it[i]->t ) && guid_eq( &d->it[i]->par, &it->g ) ) {
      Group* pg = group_find( d, d->it[i], id, ppOwner );
      if( pg ) { return( pg ); }
    }
  }
  return( NULL );
}
static Param* param_find( Design* d, Item* it, int id, Group** ppG, Item** ppOwner )
{
  for( int a = 0; a < it->q; ++a ) {
    for( int g = 0; g < it->a[a].q; ++g ) {
      Group* pg = &it->a[a].g[g];
      for( int p = 0; p < pg->q; ++p ) {
        if( pg->p[p].id == id ) { *ppG = pg; *ppOwner = it; return( &pg->p[p] ); }
      }
    }
  }
  for( int i = 0; i < d->q; ++i ) {
    if( is_if( d->it[i]->t ) && guid_eq( &d->it[i]->par, &it->g ) ) {
      Param* p = param_find( d, d->it[i], id, ppG, ppOwner );
      if( p ) { return( p ); }
    }
  }
  return( NULL );
}
static Param* param_typ( Item* it, int tArea, int tGroup, int tParam )
{
  Area* pa = area_typ( it, tArea );
  for( int g = pa ? pa->q - 1 : -1; g >= 0; --g ) {  /* the last one: a group just loaded */
    if( pa->g[g].t != tGroup ) { continue; }
    for( int p = 0; p < pa->g[g].q; ++p ) { if( pa->g[g].p[p].t == tParam ) { return( &pa->g[g].p[p] ); } }
  }
  return( NULL );
}
static int item_count( Design* d, int t )
{
  int q = 0;
  for( int i = 0; i < d->q; ++i ) { q += (d->it[i]->t == t); }
  return( q );
}
/* a transfer that uses this interface */
static Item* link_of( Design* d, const PD_GUID* gIf )
{
  for( int i = 0; i < d->q; ++i ) {
    Item* t = d->it[i];
    if( is_tr( t->t ) && (guid_eq( &t->gOut, gIf ) || guid_eq( &t->gIn, gIf )) ) { return( t ); }
  }
  return( NULL );
}
static Item* if_of( Design* d, const PD_GUID* gPar )
{
  for( int i = 0; i < d->q; ++i ) {
    if( is_if( d->it[i]->t ) && guid_eq( &d->it[i]->par, gPar ) ) { return( d->it[i] ); }
  }
  return( NULL );
}
static void item_add( Design* d, Item* it )
{
  if( d->q == d->cap ) {
    d->cap = d->cap ? d->cap * 2 : 32;
    d->it = (Item**)realloc( d->it, d->cap * sizeof( Item* ) );
  }
  d->it[d->q++] = it;
}
static void item_remove( Design* d, Item* it )
{
  for( int i = 0; i < d->q; ++i ) {
    if( d->it[i] == it ) {
      memmove( &d->it[i], &d->it[i + 1], (d->q - i - 1) * sizeof( Item* ) );
      d->q--;
      item_free( it );
      return;
    }
  }
}
static void surface_sync_areas( Item* it, int bNotify )
{
  Param* p = param_typ( it, AT_SURFACE_DEFINE, GT_SURFACE_COMMON, PT_SURFACE_TYP );
  int tSurface = p ? atoi( p->v ) : 0;
  for( int a = 0; a < it->q; ++a ) {
    Area* pa = &it->a[a];
    int f;
    if( (pa->t <= AT_SURFACE_TYP0) || (pa->t > AT_SURFACE_TYP0 + 8) ) { continue; }
    f = (pa->t == AT_SURFACE_TYP0 + tSurface) ? (pa->f & ~AF_HIDDEN) : (pa->f | AF_HIDDEN);
    if( f != pa->f ) {
      pa->f = f;
      if( bNotify ) { ev( NE_AREA_CHANGED, NF_GUID | NF_ID | NF_TYP, &it->g, pa->id, -1, pa->t ); }
    }
  }
}
static void group_init( Design* d, Group* pg, const CG* cg )
{
  const CP* cp;
  pg->id = d->nextId++; pg->t = cg->t;
  for( cp = cg->p; cp->t; ++cp ) { pg->q++; }
  pg->p = (Param*)calloc( pg->q, sizeof( Param ) );
  for( int p = 0; p < pg->q; ++p ) {
    cp = &cg->p[p];
    pg->p[p].id = d->nextId++; pg->p[p].t = cp->t; pg->p[p].vt = cp->vt; pg->p[p].def = cp->def;
    strcpy( pg->p[p].v, cp->def );
  }
}
/* an item of type t from the catalogue; bInterfaces: also the interfaces a new item starts with */
static Item* item_new( Design* d, int t, const PD_GUID* g, const PD_GUID* par, int parArea, int bInterfaces )
{
  const CI* c = cat_item( t );
  const CA* ca;
  Item* it;
  if( c == NULL ) { return( NULL ); }
  it = (Item*)calloc( 1, sizeof( Item ) );
  it->t = t;
  it->g = g ? *g : guid_new();
  if( par ) { it->par = *par; it->parArea = parArea; }
  for( ca = c->a; ca->t; ++ca ) { it->q++; }
  it->a = (Area*)calloc( it->q ? it->q : 1, sizeof( Area ) );
  for( int a = 0; a < it->q; ++a ) {
    Area* pa = &it->a[a];
    const CG* cg;
    ca = &c->a[a];
    pa->id = d->nextId++; pa->t = ca->t; pa->f = ca->f; pa->tIf = ca->tIf;
    for( cg = ca->g; cg && cg->t; ++cg ) { pa->q++; }
    pa->g = (Group*)calloc( pa->q ? pa->q : 1, sizeof( Group ) );
    for( int gi = 0; gi < pa->q; ++gi ) { group_init( d, &pa->g[gi], &ca->g[gi] ); }
  }
  if( c->label[0] ) {
    Param* pn = param_typ( it, AT_COMMON, (t == IT_COMPUTER) ? GT_ITEM_DESCRIPTION_COMPUTER : GT_ITEM_DESCRIPTION, PT_NAME );
    if( pn ) { sprintf( pn->v, "%s %d", c->label, item_count( d, t ) + 1 ); }
  }
  Param* px = param_typ( it, AT_VIEW, GT_ITEM_VIEW, PT_PX_POS_X );
  if( px ) {  /* a node: the next slot of a grid by the number of nodes */
    int n = 0;
    for( int i = 0; i < d->q; ++i ) { n += !is_if( d->it[i]->t ) && !is_tr( d->it[i]->t ); }
    sprintf( px->v, "%d", (n % 4) * 300 );
    sprintf( param_typ( it, AT_VIEW, GT_ITEM_VIEW, PT_PX_POS_Y )->v, "%d", (n / 4) * 250 );
  }
  item_add( d, it );
  for( int a = 0; bInterfaces && (a < it->q); ++a ) {
    for( int q = 0; q < c->a[a].qIf; ++q ) { item_new( d, it->a[a].tIf, NULL, &it->g, it->a[a].id, 0 ); }
  }
  if( t == IT_SURFACE ) { surface_sync_areas( it, 0 ); }
  return( it );
}
/* connection rule: one output to one input of the same signal class, on different items, neither already linked */
static int link_test( Design* d, const PD_GUID* gOut, const PD_GUID* gIn )
{
  Item* o = item_find( d, gOut );
  Item* i = item_find( d, gIn );
  if( (o == NULL) || (i == NULL) ) { return( PD_E_NOT_FOUND ); }
  if( !is_if( o->t ) || !is_if( i->t ) || !(if_dir( o->t ) & 2) || !(if_dir( i->t ) & 1) ||
      (if_class( o->t ) != if_class( i->t )) ) { return( PD_E_SIGNAL ); }
  if( (o == i) || guid_eq( &o->par, &i->par ) ) { return( PD_E_SAME_ITEM ); }
  if( link_of( d, gOut ) || link_of( d, gIn ) ) { return( PD_E_LINKED ); }
  return( PD_OK );
}
static int link_create( Design* d, const PD_GUID* g, const PD_GUID* gOut, const PD_GUID* gIn, Item** ppT )
{
  int iErr = link_test( d, gOut, gIn );
  if( iErr == PD_OK ) {
    *ppT = item_new( d, tr_typ( if_class( item_find( d, gOut )->t ) ), g, NULL, 0, 0 );
    (*ppT)->gOut = *gOut; (*ppT)->gIn = *gIn;
  }
  return( iErr );
}
static void destroy_links( Design* d, const PD_GUID* gIf )
{
  Item* t;
  while( (t = link_of( d, gIf )) != NULL ) {
    ev( NE_ITEM_DESTROYED, NF_GUID | NF_TYP, &t->g, -1, -1, t->t );
    item_remove( d, t );
  }
}

/* ---- Values and 3D model ---- */
static int value_check( int vt, const char* s )
{
  char* e;
  if( strlen( s ) >= 1024 ) { return( PD_E_VALUE ); }
  switch( vt ) {
    case VT_I32: strtol( s, &e, 10 ); return( (*s && !*e) ? PD_OK : PD_E_VALUE );
    case VT_F32: strtod( s, &e ); return( (*s && !*e) ? PD_OK : PD_E_VALUE );
    case VT_BOOL: return( ((s[0] == '0' || s[0] == '1') && !s[1]) ? PD_OK : PD_E_VALUE );
  }
  return( PD_OK );
}
static int ip_valid( const char* s )
{
  unsigned v[4]; char c;
  if( sscanf( s, "%3u.%3u.%3u.%3u%c", &v[0], &v[1], &v[2], &v[3], &c ) != 4 ) { return( 0 ); }
  if( v[0] > 255 || v[1] > 255 || v[2] > 255 || v[3] > 255 ) { return( 0 ); }
  return( !(v[0] == 0 && v[1] == 0 && v[2] == 0 && v[3] == 0) && !(v[0] == 255 && v[1] == 255 && v[2] == 255 && v[3] == 255) );
}
#define MO(f) offsetof( PD_3DModelParam, f )
static const struct { int t, off, kind; } cModelMap[] = {  /* kind: 0 float, 1 int, 2 text */
  { PT_SURFACE_TYP, MO(tSurface), 1 }, { PT_FILENAME, MO(FileName), 2 }, { PT_OUTSIDE_MODEL, MO(bOutside), 1 },
  { PT_RADIUS, MO(Radius), 0 }, { PT_RADIUS2, MO(Radius2), 0 }, { PT_WIDTH, MO(vDim), 0 }, { PT_HEIGHT, MO(vDim) + 4, 0 },
  { PT_ANGLE_DLT_H, MO(vAngleDlt), 0 }, { PT_ANGLE_DLT_V, MO(vAngleDlt) + 4, 0 }, { PT_ANGLE_L, MO(vAngleLTRB), 0 },
  { PT_ANGLE_T, MO(vAngleLTRB) + 4, 0 }, { PT_ANGLE_R, MO(vAngleLTRB) + 8, 0 }, { PT_ANGLE_B, MO(vAngleLTRB) + 12, 0 },
  { PT_LAT_FIRST, MO(vAngleLatFL), 0 }, { PT_LAT_LAST, MO(vAngleLatFL) + 4, 0 }, { PT_DLT_WIDTH, MO(vDimDlt), 0 },
  { PT_DLT_HEIGHT, MO(vDimDlt) + 4, 0 }, { PT_PX_WIDTH, MO(CntSpaceW), 1 }, { PT_PX_HEIGHT, MO(CntSpaceH), 1 },
  { PT_CULL_MODE, MO(ForceCulMode), 1 }, { PT_SCALE, MO(ScaleFactor), 0 }, { PT_SUPPRESS_ROOT, MO(bSuppressRoot), 1 },
  { PT_TC_NORMALIZE, MO(bTCNormalize), 1 }, { PT_TC_INVERT_U, MO(bTCInvertU), 1 }, { PT_TC_INVERT_V, MO(bTCInvertV), 1 } };
/* the surface's model parameters from its shown areas; PD_E_INVALID_MODEL if they do not describe a model */
static int model_param( Item* it, PD_3DModelParam* m )
{
  int bOk;
  memset( m, 0, sizeof( *m ) );
  for( int a = 0; a < it->q; ++a ) {
    if( it->a[a].f & AF_HIDDEN ) { continue; }
    for( int g = 0; g < it->a[a].q; ++g ) {
      for( int p = 0; p < it->a[a].g[g].q; ++p ) {
        Param* pp = &it->a[a].g[g].p[p];
        for( size_t k = 0; k < sizeof( cModelMap ) / sizeof( cModelMap[0] ); ++k ) {
          char* f = (char*)m + cModelMap[k].off;
          if( cModelMap[k].t != pp->t ) { continue; }
          if( cModelMap[k].kind == 0 ) { *(float*)f = (float)atof( pp->v ); }
          else if( cModelMap[k].kind == 1 ) { *(int32_t*)f = atoi( pp->v ); }
          else { strncpy( f, pp->v, sizeof( m->FileName ) - 1 ); }
        }
      }
    }
  }
  switch( m->tSurface ) {
    case 1: bOk = (m->vDim[0] > 0) && (m->vDim[1] > 0); break;
    case 2: bOk = (m->Radius > 0) && (m->vDim[1] > 0) && (m->vAngleDlt[0] > 0) && (m->vAngleDlt[0] <= 360); break;
    case 3: bOk = (m->Radius > 0) && (m->vAngleDlt[0] > 0) && (m->vAngleDlt[1] > 0); break;
    case 4: bOk = (m->Radius > 0) && (m->vAngleLTRB[0] < m->vAngleLTRB[2]) && (m->vAngleLTRB[3] < m->vAngleLTRB[1]); break;
    case 5: bOk = (m->FileName[0] != 0); break;
    case 6: bOk = (m->Radius > 0) && (m->vAngleLatFL[0] < m->vAngleLatFL[1]); break;
    case 7: bOk = (m->Radius > 0) && (m->Radius2 >= 0) && (m->vDim[1] > 0); break;
    case 8: bOk = (m->Radius > m->Radius2) && (m->Radius2 >= 0); break;
    default: bOk = 0;
  }
  bOk = bOk && (m->ScaleFactor > 0) && (m->CntSpaceW > 0) && (m->CntSpaceH > 0);
  return( bOk ? PD_OK : PD_E_INVALID_MODEL );
}
static int has_linked_if( Design* d, Item* it, int tIf )
{
  for( int i = 0; i < d->q; ++i ) {
    Item* f = d->it[i];
    if( (f->t == tIf) && guid_eq( &f->par, &it->g ) && link_of( d, &f->g ) ) { return( 1 ); }
  }
  return( 0 );
}
static int has_valid_ip( Design* d, Item* it )
{
  for( int i = 0; i < d->q; ++i ) {
    Item* f = d->it[i];
    Param* p;
    if( (f->t == IT_IF_NETWORK) && guid_eq( &f->par, &it->g ) &&
        ((p = param_typ( f, AT_NETWORK, GT_IP, PT_IP_ADDRESS )) != NULL) && ip_valid( p->v ) ) { return( 1 ); }
  }
  return( 0 );
}
static int licensed_channels( void )
{
  int q = 0;
  for( int c = 0; c < g_qClient; ++c ) { q += g_aClient[c].l.qLicense; }
  return( q );
}

/* ---- File ---- */
static void put_esc( FILE* f, const char* s )
{
  for( ; *s; ++s ) {
    if( *s == '\\' ) { fputs( "\\\\", f ); }
    else if( *s == '\n' ) { fputs( "\\n", f ); }
    else if( *s == '\r' ) { fputs( "\\r", f ); }
    else { fputc( *s, f ); }
  }
  fputc( '\n', f );
}
static void unesc( char* s )
{
  char* o = s;
  for( ; *s; ++s ) {
    if( (*s == '\\') && s[1] ) {
      ++s;
      *o++ = (*s == 'n') ? '\n' : (*s == 'r') ? '\r' : *s;
    } else {
      *o++ = *s;
    }
  }
  *o = 0;
}
static int design_save( Design* d, const char* sFile )
{
  char g[40], g2[40], g3[40];
  FILE* f = fopen( sFile, "wb" );
  if( f == NULL ) { return( PD_E_FILE ); }
  fprintf( f, "PDDESIGN 1\ntarget " ); put_esc( f, d->target );
  if( d->view ) { fprintf( f, "view " ); put_esc( f, d->view ); }
  for( int i = 0; i < d->q; ++i ) {
    Item* it = d->it[i];
    guid_str( &it->g, g );
    if( is_tr( it->t ) ) {
      guid_str( &it->gOut, g2 ); guid_str( &it->gIn, g3 );
      fprintf( f, "transfer %s %s %s\n", g, g2, g3 );
      continue;
    }
    if( is_if( it->t ) ) {
      Item* par = item_parent( d, it );
      guid_str( &it->par, g2 );
      fprintf( f, "item %s %d %s %d\n", g, it->t, g2, par ? area_find( par, it->parArea )->t : 0 );
    } else {
      fprintf( f, "item %s %d - 0\n", g, it->t );
    }
    for( int a = 0; a < it->q; ++a ) {
      for( int gi = 0; gi < it->a[a].q; ++gi ) {
        if( it->a[a].t == AT_DESKTOP_DISPLAYS ) { fprintf( f, "group %s %d %d %d\n", g, it->a[a].t, it->a[a].g[gi].t, it->a[a].g[gi].id ); }
        for( int p = 0; p < it->a[a].g[gi].q; ++p ) {
          fprintf( f, "param %s %d %d %d %d ", g, it->a[a].t, it->a[a].g[gi].t, it->a[a].g[gi].p[p].t, it->a[a].g[gi].p[p].f );
          put_esc( f, it->a[a].g[gi].p[p].v );
        }
      }
    }
    if( it->csv ) { fprintf( f, "csv %s ", g ); put_esc( f, it->csv ); }
    for( uint64_t k = 0; k < it->qPts; ++k ) {
      PD_3DModelPoint* pt = &it->pts[k];
      fprintf( f, "point %s %llu %d %.9g %.9g %.9g %d %.9g %.9g %.9g %d ", g, (unsigned long long)pt->ID, pt->iPt,
               pt->X, pt->Y, pt->Z, pt->bTCSet, pt->U, pt->V, pt->W, pt->bUse );
      put_esc( f, pt->Desc );
    }
  }
  return( (fclose( f ) == 0) ? PD_OK : PD_E_FILE );
}
/* a saved value starts right after its one separating blank: its own leading blanks stay */
static char* value_at( char* s ) { return( (*s == ' ') ? s + 1 : s ); }
static int load_line( Design* d, char* s )
{
  char w[16], g1[40], g2[40], g3[40];
  int n = 0, t, ta, tg, tp, f, fid;
  PD_GUID g, gp, gi;
  Item* it;
  if( sscanf( s, "%15s%n", w, &n ) != 1 ) { return( PD_OK ); }
  s = value_at( s + n );
  if( !strcmp( w, "target" ) ) {
    unesc( s );
    if( strlen( s ) >= sizeof( d->target ) ) { return( PD_E_FORMAT ); }
    strcpy( d->target, s );
    return( PD_OK );
  }
  if( !strcmp( w, "view" ) ) { unesc( s ); free( d->view ); d->view = str_dup( s ); return( PD_OK ); }
  if( !strcmp( w, "item" ) ) {
    Item* par = NULL;
    Area* pa = NULL;
    if( (sscanf( s, "%39s %d %39s %d", g1, &t, g2, &ta ) != 4) || !guid_parse( g1, &g ) || !guid_parse( g2, &gp ) ||
        item_find( d, &g ) || is_tr( t ) || (cat_item( t ) == NULL) ) { return( PD_E_FORMAT ); }
    if( is_if( t ) ) {
      if( ((par = item_find( d, &gp )) == NULL) || ((pa = area_typ( par, ta )) == NULL) || (pa->tIf != t) ) { return( PD_E_FORMAT ); }
    } else if( cat_item( t )->maxQ < 0 ) {
      return( PD_E_FORMAT );
    }
    item_new( d, t, &g, par ? &gp : NULL, pa ? pa->id : 0, 0 );
    return( PD_OK );
  }
  if( !strcmp( w, "transfer" ) ) {
    if( (sscanf( s, "%39s %39s %39s", g1, g2, g3 ) != 3) || !guid_parse( g1, &g ) || !guid_parse( g2, &gp ) ||
        !guid_parse( g3, &gi ) || item_find( d, &g ) || link_create( d, &g, &gp, &gi, &it ) ) { return( PD_E_FORMAT ); }
    return( PD_OK );
  }
  if( (sscanf( s, "%39s%n", g1, &n ) != 1) || !guid_parse( g1, &g ) || ((it = item_find( d, &g )) == NULL) ) { return( PD_E_FORMAT ); }
  s = value_at( s + n );
  if( !strcmp( w, "param" ) ) {
    Param* p;
    if( sscanf( s, "%d %d %d %d%n", &ta, &tg, &tp, &f, &n ) != 4 ) { return( PD_E_FORMAT ); }
    s = value_at( s + n );
    unesc( s );
    if( ((p = param_typ( it, ta, tg, tp )) == NULL) || value_check( p->vt, s ) ) { return( PD_E_FORMAT ); }
    strcpy( p->v, s );
    p->f = f;
    return( PD_OK );
  }
  if( !strcmp( w, "group" ) ) {  /* a desktop display: only ever from a file */
    Area* pa = area_typ( it, AT_DESKTOP_DISPLAYS );
    if( (sscanf( s, "%d %d %d", &ta, &tg, &fid ) != 3) || (pa == NULL) || (ta != pa->t) || (tg != GT_DESKTOP_DISPLAY) ) { return( PD_E_FORMAT ); }
    pa->g = (Group*)realloc( pa->g, (pa->q + 1) * sizeof( Group ) );
    memset( &pa->g[pa->q], 0, sizeof( Group ) );
    group_init( d, &pa->g[pa->q], cgDesktop );
    pa->g[pa->q++].fid = fid;
    return( PD_OK );
  }
  if( it->t != IT_SURFACE ) { return( PD_E_FORMAT ); }
  if( !strcmp( w, "csv" ) ) { unesc( s ); free( it->csv ); it->csv = str_dup( s ); return( PD_OK ); }
  if( !strcmp( w, "point" ) ) {
    PD_3DModelPoint pt;
    unsigned long long id;
    memset( &pt, 0, sizeof( pt ) );
    if( sscanf( s, "%llu %d %f %f %f %d %f %f %f %d%n", &id, &pt.iPt, &pt.X, &pt.Y, &pt.Z, &pt.bTCSet, &pt.U, &pt.V, &pt.W,
                &pt.bUse, &n ) != 10 ) { return( PD_E_FORMAT ); }
    pt.ID = id;
    s = value_at( s + n );
    unesc( s );
    strncpy( pt.Desc, s, sizeof( pt.Desc ) - 1 );
    it->pts = (PD_3DModelPoint*)realloc( it->pts, (size_t)(it->qPts + 1) * sizeof( PD_3DModelPoint ) );
    it->pts[it->qPts++] = pt;
    return( PD_OK );
  }
  return( PD_E_FORMAT );
}
static int design_load( const char* sFile, Design** ppD )
{
  FILE* f = fopen( sFile, "rb" );
  long q;
  char* buf, *s, *e;
  int iErr = PD_OK;
  Design* d;
  if( f == NULL ) { return( PD_E_FILE ); }
  fseek( f, 0, SEEK_END ); q = ftell( f ); fseek( f, 0, SEEK_SET );
  buf = (char*)malloc( (size_t)q + 1 );
  if( (q < 0) || (fread( buf, 1, (size_t)q, f ) != (size_t)q) ) { iErr = PD_E_FILE; q = 0; }
  fclose( f );
  buf[q] = 0;
  if( (iErr == PD_OK) && strncmp( buf, "PDDESIGN 1\n", 11 ) ) { iErr = PD_E_FORMAT; }
  d = (Design*)calloc( 1, sizeof( Design ) );
  d->nextId = 1;
  for( s = buf + 11; (iErr == PD_OK) && (s < buf + q) && *s; s = e + 1 ) {
    e = strchr( s, '\n' );
    if( e == NULL ) { e = s + strlen( s ); }
    *e = 0;
    if( (e > s) && (e[-1] == '\r') ) { e[-1] = 0; }
    iErr = load_line( d, s );
  }
  free( buf );
  if( iErr != PD_OK ) { design_free( d ); return( iErr ); }
  for( int i = 0; i < d->q; ++i ) {
    Param* p = param_typ( d->it[i], AT_IMG_OUT, GT_SOURCE_SPLIT_POS, PT_INDEX );  /* the display's ID in the file: its ID now */
    Area* pa = p ? area_typ( item_parent( d, d->it[i] ), AT_DESKTOP_DISPLAYS ) : NULL;
    int id = -1;
    for( int g = 0; pa && (g < pa->q); ++g ) { if( pa->g[g].fid == atoi( p->v ) ) { id = pa->g[g].id; } }
    if( p ) { sprintf( p->v, "%d", id ); }
    if( d->it[i]->t == IT_SURFACE ) { surface_sync_areas( d->it[i], 0 ); }
  }
  *ppD = d;
  return( PD_OK );
}

/* ---- Lists ---- */
static int list_set( PD_SimpleDataList* l, int tEl, void* p, uint64_t q )
{
  if( l == NULL ) { free( p ); return( PD_E_ARG ); }
  l->tEl = tEl; l->ListSz = q; l->ListPtr = p;
  return( PD_OK );
}
static int list_text( PD_SimpleDataList* l, int tEl, const char* s, uint64_t q )
{
  if( s == NULL ) { return( PD_E_NO_DATA ); }
  return( list_set( l, tEl, str_dup( s ), q ) );
}
static void* list_alloc( size_t q, size_t sz ) { return( calloc( q ? q : 1, sz ) ); }

/* ---- Exports ---- */
PD_API(int) PD_RegisterEventNotifyCB( EventNotifyCB cb, void* pArgs )
{
  g_cb = cb; g_cbArgs = pArgs;
  return( PD_OK );
}
PD_API(int) PD_LoadDesign( const char* sFile )
{
  Design* d = NULL;
  int iErr;
  if( (sFile == NULL) || (strlen( sFile ) >= sizeof( d->file )) ) { return( PD_E_ARG ); }
  if( (iErr = design_load( sFile, &d )) != PD_OK ) { return( iErr ); }
  strcpy( d->file, sFile );
  design_free( D ); D = d;
  ev( NE_DESIGN_NEW, 0, NULL, -1, -1, -1 );
  ev_flush();
  return( PD_OK );
}
PD_API(int) PD_SaveDesign( const char* sFile )
{
  int iErr;
  if( (sFile == NULL) || (strlen( sFile ) >= sizeof( D->file )) ) { return( PD_E_ARG ); }
  if( (iErr = design_save( design(), sFile )) == PD_OK ) { strcpy( D->file, sFile ); }
  return( iErr );
}
static int str_out( char* sb, int q, const char* s )
{
  if( (sb == NULL) || ((int)strlen( s ) >= q) ) { return( PD_E_ARG ); }
  strcpy( sb, s );
  return( PD_OK );
}
PD_API(int) PD_GetDesignFileName( char* sb, int q ) { return( str_out( sb, q, design()->file ) ); }
PD_API(int) PD_GetDesignTargetDesc( char* sb, int q ) { return( str_out( sb, q, design()->target ) ); }
/* the extended feature set comes with a licence held by an online net client */
PD_API(int) PD_GetExtendedFeature( int32_t* pbOn )
{
  if( pbOn == NULL ) { return( PD_E_ARG ); }
  *pbOn = 0;
  for( int c = 0; c < g_qClient; ++c ) { *pbOn |= (g_aClient[c].l.qLicense > 0) && !g_aClient[c].l.bIsDemo; }
  return( PD_OK );
}
PD_API(int) PD_GetDesignProblemFlag( int32_t* pf )
{
  Design* d = design();
  int f = 0, qChannel = 0, bCanvas = 0, bCamera = 0;
  PD_3DModelParam m;
  if( pf == NULL ) { return( PD_E_ARG ); }
  for( int i = 0; i < d->q; ++i ) {
    Item* it = d->it[i];
    switch( it->t ) {
      case IT_PROJECTOR: qChannel++; break;
      case IT_DISPLAY: qChannel++; bCanvas = 1; break;
      case IT_CAMERA: bCamera |= has_linked_if( d, it, IT_IF_LIGHT_IN ); break;
      case IT_COMPUTER: if( !has_valid_ip( d, it ) ) { f |= DP_NO_VALID_IP; } break;
      case IT_SURFACE:
        bCanvas = 1;
        if( !has_linked_if( d, it, IT_IF_LIGHT_IN ) ) { f |= DP_NO_DISPLAY; }
        if( model_param( it, &m ) != PD_OK ) { f |= DP_INVALID_MODEL; }
        break;
    }
  }
  if( qChannel > licensed_channels() ) { f |= DP_LICENSE; }
  if( !bCamera ) { f |= DP_NO_CAMERA; }
  if( !bCanvas ) { f |= DP_NO_CANVAS; }
  *pf = f;
  return( PD_OK );
}
PD_API(int) PD_ClearSimpleDataList( PD_SimpleDataList* l )
{
  if( l == NULL ) { return( PD_E_ARG ); }
  free( l->ListPtr );
  memset( l, 0, sizeof( *l ) );
  return( PD_OK );
}
static int guid_list( PD_SimpleDataList* l, int (*pick)( Item*, const void* ), const void* arg )
{
  Design* d = design();
  PD_GUID* p = (PD_GUID*)list_alloc( d->q, sizeof( PD_GUID ) );
  uint64_t q = 0;
  for( int i = 0; i < d->q; ++i ) { if( pick( d->it[i], arg ) ) { p[q++] = d->it[i]->g; } }
  return( list_set( l, EL_GUID, p, q ) );
}
static int pick_node( Item* it, const void* arg ) { (void)arg; return( !is_if( it->t ) && !is_tr( it->t ) ); }
static int pick_transfer( Item* it, const void* arg ) { (void)arg; return( is_tr( it->t ) ); }
static int pick_area_if( Item* it, const void* arg ) { const Area* pa = (const Area*)arg; return( is_if( it->t ) && (it->parArea == pa->id) ); }
PD_API(int) PD_GetItemList( PD_SimpleDataList* l ) { return( guid_list( l, pick_node, NULL ) ); }
PD_API(int) PD_GetTransferList( PD_SimpleDataList* l ) { return( guid_list( l, pick_transfer, NULL ) ); }
PD_API(int) PD_GetItemTyp( PD_GUID g, int32_t* pt )
{
  Item* it = item_find( design(), &g );
  if( pt == NULL ) { return( PD_E_ARG ); }
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  *pt = it->t;
  return( PD_OK );
}
PD_API(int) PD_CanCreateItem( int32_t t )
{
  const CI* c = cat_item( t );
  if( (c == NULL) || (c->maxQ < 0) ) { return( PD_E_ARG ); }
  return( ((c->maxQ > 0) && (item_count( design(), t ) >= c->maxQ)) ? PD_E_NOT_ALLOWED : PD_OK );
}
PD_API(int) PD_CreateItem( int32_t t, PD_GUID* pg )
{
  Item* it;
  int iErr = PD_CanCreateItem( t );
  if( pg == NULL ) { return( PD_E_ARG ); }
  if( iErr != PD_OK ) { return( iErr ); }
  it = item_new( design(), t, NULL, NULL, 0, 1 );
  *pg = it->g;
  ev( NE_ITEM_CREATED, NF_GUID | NF_TYP, &it->g, -1, -1, t );
  ev_flush();
  return( PD_OK );
}
PD_API(int) PD_DestroyItem( PD_GUID g )
{
  Design* d = design();
  Item* it = item_find( d, &g );
  Item* par;
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  if( is_if( it->t ) ) {
    par = item_parent( d, it );
    if( par && !(area_find( par, it->parArea )->f & AF_ITEM_REMOVE) ) { return( PD_E_NOT_ALLOWED ); }
    destroy_links( d, &g );
    ev( NE_ITEM_DESTROYED, NF_GUID | NF_ID | NF_TYP, &g, it->parArea, -1, it->t );
  } else {
    Item* f;
    while( (f = if_of( d, &g )) != NULL ) {
      destroy_links( d, &f->g );
      item_remove( d, f );
    }
    for( int k = d->qId - 1; k >= 0; --k ) {
      if( guid_eq( &d->id[k].g, &g ) ) { d->id[k] = d->id[--d->qId]; }
    }
    ev( NE_ITEM_DESTROYED, NF_GUID | NF_TYP, &g, -1, -1, it->t );
  }
  item_remove( d, item_find( d, &g ) );
  ev_flush();
  return( PD_OK );
}
PD_API(int) PD_GetItemAreaList( PD_GUID g, PD_SimpleDataList* l )
{
  Item* it = item_find( design(), &g );
  PD_ElementInfo_Common* p;
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  p = (PD_ElementInfo_Common*)list_alloc( it->q, sizeof( *p ) );
  for( int a = 0; a < it->q; ++a ) { p[a].ID = it->a[a].id; p[a].tSemantic = it->a[a].t; p[a].fSettings = it->a[a].f; }
  return( list_set( l, EL_INFO_COMMON, p, (uint64_t)it->q ) );
}
/* the area's own groups, then those of the interfaces inside it (inherited, same IDs) */
PD_API(int) PD_GetAreaParamGroupList( PD_GUID g, int32_t areaID, PD_SimpleDataList* l )
{
  Design* d = design();
  Item* it = item_find( d, &g );
  Area* pa = it ? area_find( it, areaID ) : NULL;
  PD_ElementInfo_Common* p = NULL;
  uint64_t q = 0, qMax = 0;
  if( pa == NULL ) { return( PD_E_NOT_FOUND ); }
  for( int pass = 0; pass < 2; ++pass ) {
    if( pass ) { p = (PD_ElementInfo_Common*)list_alloc( (size_t)qMax, sizeof( *p ) ); }
    for( int i = -1; i < d->q; ++i ) {
      Item* f = (i < 0) ? it : d->it[i];
      if( (i >= 0) && !(is_if( f->t ) && (f->parArea == areaID)) ) { continue; }
      for( int a = 0; a < f->q; ++a ) {
        if( (f == it) && (f->a[a].id != areaID) ) { continue; }
        for( int gi = 0; gi < f->a[a].q; ++gi ) {
          if( pass == 0 ) { qMax++; continue; }
          p[q].ID = f->a[a].g[gi].id; p[q].tSemantic = f->a[a].g[gi].t;
          p[q++].fSettings = (f != it) ? GF_INHERIT_FROM_INSIDE : 0;
        }
      }
    }
  }
  return( list_set( l, EL_INFO_COMMON, p, q ) );
}
PD_API(int) PD_GetAreaInterfaceList( PD_GUID g, int32_t areaID, PD_SimpleDataList* l )
{
  Item* it = item_find( design(), &g );
  Area* pa = it ? area_find( it, areaID ) : NULL;
  if( pa == NULL ) { return( PD_E_NOT_FOUND ); }
  return( guid_list( l, pick_area_if, pa ) );
}
PD_API(int) PD_GetParamGroupParamList( PD_GUID g, int32_t groupID, PD_SimpleDataList* l )
{
  Design* d = design();
  Item* it = item_find( d, &g );
  Item* owner;
  Group* pg = it ? group_find( d, it, groupID, &owner ) : NULL;
  PD_ParamValueStr* p;
  if( pg == NULL ) { return( PD_E_NOT_FOUND ); }
  p = (PD_ParamValueStr*)list_alloc( pg->q, sizeof( *p ) );
  for( int i = 0; i < pg->q; ++i ) {
    p[i].ID = pg->p[i].id; p[i].tSemantic = pg->p[i].t; p[i].fSettings = pg->p[i].f; p[i].LinkID = -1;
    p[i].tValParam = pg->p[i].vt; strcpy( p[i].strVal, pg->p[i].v );
  }
  return( list_set( l, EL_VALUE_STR_PARAM, p, (uint64_t)pg->q ) );
}
PD_API(int) PD_SetParamValue( PD_GUID g, int32_t paramID, const char* sValue )
{
  Design* d = design();
  Item* it = item_find( d, &g );
  Item* owner;
  Group* pg;
  Param* p = it ? param_find( d, it, paramID, &pg, &owner ) : NULL;
  int iErr;
  if( sValue == NULL ) { return( PD_E_ARG ); }
  if( p == NULL ) { return( PD_E_NOT_FOUND ); }
  if( (iErr = value_check( p->vt, sValue )) != PD_OK ) { return( iErr ); }
  if( (p->t == PT_SURFACE_TYP) && ((atoi( sValue ) < 1) || (atoi( sValue ) > 8)) ) { return( PD_E_VALUE ); }
  strcpy( p->v, sValue );
  p->f = strcmp( p->v, p->def ) ? (p->f | PF_MARK_CHANGED) : (p->f & ~PF_MARK_CHANGED);
  ev( NE_PARAM_CHANGED, NF_GUID | NF_ID | NF_ID2 | NF_TYP, &owner->g, p->id, pg->id, p->t );
  if( p->t == PT_SURFACE_TYP ) { surface_sync_areas( owner, 1 ); }
  ev_flush();
  return( PD_OK );
}
PD_API(int) PD_CreateInterfaceItem( PD_GUID g, int32_t areaID, int32_t tIf, PD_GUID* pgIf )
{
  Design* d = design();
  Item* it = item_find( d, &g );
  Area* pa = it ? area_find( it, areaID ) : NULL;
  Item* f;
  if( pgIf == NULL ) { return( PD_E_ARG ); }
  if( pa == NULL ) { return( PD_E_NOT_FOUND ); }
  if( !(pa->f & AF_ITEM_ADD) || (pa->tIf != tIf) ) { return( PD_E_NOT_ALLOWED ); }
  f = item_new( d, tIf, NULL, &g, areaID, 0 );
  *pgIf = f->g;
  ev( NE_ITEM_CREATED, NF_GUID | NF_ID | NF_TYP, &f->g, areaID, -1, tIf );
  ev_flush();
  return( PD_OK );
}
PD_API(int) PD_CanCreateTransfer( PD_GUID gOut, PD_GUID gIn ) { return( link_test( design(), &gOut, &gIn ) ); }
PD_API(int) PD_CreateTransfer( PD_GUID* pg, PD_GUID gOut, PD_GUID gIn )
{
  Item* t;
  PD_GUID g = guid_new();
  int iErr;
  if( pg == NULL ) { return( PD_E_ARG ); }
  if( (iErr = link_create( design(), &g, &gOut, &gIn, &t )) != PD_OK ) { return( iErr ); }
  *pg = g;
  ev( NE_ITEM_CREATED, NF_GUID | NF_TYP, &g, -1, -1, t->t );
  ev_flush();
  return( PD_OK );
}
PD_API(int) PD_GetTransferInfo( PD_GUID g, PD_ElementInfo_Transfer* pi )
{
  Item* t = item_find( design(), &g );
  if( pi == NULL ) { return( PD_E_ARG ); }
  if( (t == NULL) || !is_tr( t->t ) ) { return( PD_E_NOT_FOUND ); }
  pi->Guid = t->g; pi->tItem = t->t; pi->tSignal = if_class( item_find( D, &t->gOut )->t );
  pi->GuidOut = t->gOut; pi->GuidIn = t->gIn;
  return( PD_OK );
}
static Item* computer( const PD_GUID* g )
{
  Item* it = item_find( design(), g );
  return( (it && (it->t == IT_COMPUTER)) ? it : NULL );
}
PD_API(int) PD_ShowIdentPattern( PD_GUID g, int32_t x, int32_t y, int32_t w, int32_t h, const char* sShort, const char* sSrc, uint32_t ms )
{
  Ident* pi = NULL;
  if( computer( &g ) == NULL ) { return( PD_E_NOT_FOUND ); }
  if( (w <= 0) || (h <= 0) ) { return( PD_E_ARG ); }
  for( int k = 0; k < D->qId; ++k ) {
    Ident* c = &D->id[k];
    if( guid_eq( &c->g, &g ) && (c->x == x) && (c->y == y) && (c->w == w) && (c->h == h) ) { pi = c; }
  }
  if( pi == NULL ) {
    D->id = (Ident*)realloc( D->id, (D->qId + 1) * sizeof( Ident ) );
    pi = &D->id[D->qId++];
    pi->g = g; pi->x = x; pi->y = y; pi->w = w; pi->h = h;
  }
  pi->ms = ms;
  snprintf( pi->sShort, sizeof( pi->sShort ), "%s", sShort ? sShort : "" );
  snprintf( pi->sSrc, sizeof( pi->sSrc ), "%s", sSrc ? sSrc : "" );
  return( PD_OK );
}
PD_API(int) PD_HideIdentPattern( PD_GUID g, int32_t x, int32_t y, int32_t w, int32_t h )
{
  if( computer( &g ) == NULL ) { return( PD_E_NOT_FOUND ); }
  for( int k = 0; k < D->qId; ++k ) {
    Ident* c = &D->id[k];
    if( guid_eq( &c->g, &g ) && (c->x == x) && (c->y == y) && (c->w == w) && (c->h == h) ) {
      *c = D->id[--D->qId];
      return( PD_OK );
    }
  }
  return( PD_E_NOT_FOUND );
}
/* the desktop comes from the computer's net client: none is ever online, so nothing changes */
PD_API(int) PD_RefreshComputerDesktopConfig_FromNet( PD_GUID g )
{
  return( (computer( &g ) == NULL) ? PD_E_NOT_FOUND : PD_E_NO_CLIENT );
}
PD_API(int) PD_GetNetClientList( PD_SimpleDataList* l )
{
  PD_NetClient_Info* p = (PD_NetClient_Info*)list_alloc( g_qClient, sizeof( *p ) );
  for( int c = 0; c < g_qClient; ++c ) { p[c] = g_aClient[c].i; }
  return( list_set( l, EL_INFO_NETCLIENT, p, (uint64_t)g_qClient ) );
}
PD_API(int) PD_GetNetClientLicInfo( uint32_t id, PD_NetClient_Lic_Info* pi )
{
  if( pi == NULL ) { return( PD_E_ARG ); }
  for( int c = 0; c < g_qClient; ++c ) {
    if( g_aClient[c].i.ID == id ) { *pi = g_aClient[c].l; return( PD_OK ); }
  }
  return( PD_E_NOT_FOUND );
}
static Item* surface( const PD_GUID* g )
{
  Item* it = item_find( design(), g );
  return( (it && (it->t == IT_SURFACE)) ? it : NULL );
}
PD_API(int) PD_GetSurface3DModelParam( PD_3DModelParam* m, PD_GUID g )
{
  Item* it = surface( &g );
  if( m == NULL ) { return( PD_E_ARG ); }
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  return( model_param( it, m ) );
}
PD_API(int) PD_Get3DModelViewConfigXml( PD_SimpleDataList* l )
{
  Design* d = design();
  return( list_text( l, EL_CHAR_LIST, d->view, d->view ? strlen( d->view ) : 0 ) );
}
PD_API(int) PD_Set3DModelViewConfigXml( const char* s )
{
  Design* d = design();
  if( s == NULL ) { return( PD_E_ARG ); }
  free( d->view );
  d->view = str_dup( s );
  return( PD_OK );
}
PD_API(int) PD_Get3DModelSubMeshSelCSV( PD_SimpleDataList* l, PD_GUID g )
{
  Item* it = surface( &g );
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  return( list_text( l, EL_CSV_INTEGER, it->csv, 1 ) );
}
PD_API(int) PD_Set3DModelSubMeshSelCSV( const char* s, PD_GUID g )
{
  Item* it = surface( &g );
  if( s == NULL ) { return( PD_E_ARG ); }
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  free( it->csv );
  it->csv = str_dup( s );
  return( PD_OK );
}
PD_API(int) PD_Get3DModelMarkerPoints( PD_SimpleDataList* l, PD_GUID g )
{
  Item* it = surface( &g );
  PD_3DModelPoint* p;
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  if( it->qPts == 0 ) { return( PD_E_NO_DATA ); }
  p = (PD_3DModelPoint*)list_alloc( (size_t)it->qPts, sizeof( *p ) );
  memcpy( p, it->pts, (size_t)it->qPts * sizeof( *p ) );
  return( list_set( l, EL_POINTS_3DMODEL, p, it->qPts ) );
}
PD_API(int) PD_Set3DModelMarkerArray( const PD_3DModelPoint* pts, uint64_t q, PD_GUID g )
{
  Item* it = surface( &g );
  if( (pts == NULL) && (q > 0) ) { return( PD_E_ARG ); }
  if( it == NULL ) { return( PD_E_NOT_FOUND ); }
  free( it->pts );
  it->pts = (PD_3DModelPoint*)list_alloc( (size_t)q, sizeof( PD_3DModelPoint ) );
  if( q ) { memcpy( it->pts, pts, (size_t)q * sizeof( PD_3DModelPoint ) ); }
  it->qPts = q;
  return( PD_OK );
}
