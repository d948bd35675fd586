/* Stand-in for the native point-picker renderer (3D model window with point picking), written from
   its callers (CallaRa.ViewModel, PPProxy.DllProxy). It renders nothing: on Windows the GL window is a
   plain child window in which a left click picks points, elsewhere a token. It keeps the model's
   sub-mesh table and vertices, the point list, the draw description, view pose and parent window
   rectangle. Interface: PointPickerDll.h. */
#ifdef _WIN32
#define WIN32_LEAN_AND_MEAN
#include <windows.h>
#endif
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "PointPickerDll.h"

#define PP_PATH 1024

static uint32_t               _ModelID, _NextModelID = 1;   /* 0: no model, an ID never handed out */
static PD_3DModelSubMeshInfo* _aSubMesh;
static uint32_t               _qSubMesh;
static float*                 _aVtx;        /* x, y, z per vertex */
static uint64_t               _qVtx;
static PointSelDesc*          _aPt;
static uint64_t               _qPt, _NextPtID = 1;
static SceneGraph_DrawDesc    _Draw = { 1, 0, 1, 0, 8.0f, 1, 0, 0 };
static int                    _bTwisted, _bRect, _WndState, _bPointSel;
static double                 _vRect[4];
static ppchar                 _sTex[PP_PATH], _sDefPath[PP_PATH];
static void*                  _hWndGL;
static void*                  _hWndParent;
static uint32_t               _GLId;
static void**                 _aList;       /* lists handed out, released by ClearDynDataList */
static size_t                 _qList;

static const char* clSurfaceName[] = { "Unspecific", "Planar_Plane", "Round_Cave", "Dome", "Panadome",
                                       "Arbitrary", "Dome_Equirectangular", "Cone", "Disc" };
static const char* clDrawAttr[] = { "ShowTex", "WireFrame", "ZBuffer", "CullMode", "PtSelImgSz",
                                    "MarkerPtLevel", "TwistedDefaultPose", "ShowOrigin" };

static size_t PPLen( const ppchar* s ) { size_t n = 0; while( s && s[n] ) n++; return n; }

#ifdef PP_WIDE
static void ToUtf8( const ppchar* s, char* d, size_t n )
{
  size_t o = 0;
  while( s && *s && o + 4 < n ) {
    uint32_t c = *s++;
    if( c >= 0xD800 && c < 0xDC00 && *s >= 0xDC00 && *s < 0xE000 ) c = 0x10000 + ((c - 0xD800) << 10) + (*s++ - 0xDC00);
    if( c < 0x80 ) d[o++] = (char)c;
    else if( c < 0x800 ) { d[o++] = (char)(0xC0 | c >> 6); d[o++] = (char)(0x80 | (c & 0x3F)); }
    else if( c < 0x10000 ) { d[o++] = (char)(0xE0 | c >> 12); d[o++] = (char)(0x80 | (c >> 6 & 0x3F)); d[o++] = (char)(0x80 | (c & 0x3F)); }
    else { d[o++] = (char)(0xF0 | c >> 18); d[o++] = (char)(0x80 | (c >> 12 & 0x3F)); d[o++] = (char)(0x80 | (c >> 6 & 0x3F)); d[o++] = (char)(0x80 | (c & 0x3F)); }
  }
  d[o] = 0;
}

static void FromUtf8( const char* s, ppchar* d, size_t n )
{
  const unsigned char* p = (const unsigned char*)s;
  size_t o = 0;
  while( *p && o + 2 < n ) {
    uint32_t c = *p++;
    int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
    if( k ) c &= 0x3F >> k;
    while( k-- > 0 && (*p & 0xC0) == 0x80 ) c = c << 6 | (*p++ & 0x3F);
    if( c >= 0x10000 ) { c -= 0x10000; d[o++] = (ppchar)(0xD800 | c >> 10); c = 0xDC00 | (c & 0x3FF); }
    d[o++] = (ppchar)c;
  }
  d[o] = 0;
}
#else
static void ToUtf8( const ppchar* s, char* d, size_t n ) { snprintf( d, n, "%s", s ? s : "" ); }
static void FromUtf8( const char* s, ppchar* d, size_t n ) { snprintf( d, n, "%s", s ); }
#endif

/* file name relative to the default path, unless it is absolute */
static void JoinPath( const ppchar* sDir, const ppchar* sFile, ppchar* d )
{
  size_t nDir = PPLen( sDir ), nFile = PPLen( sFile ), o = 0;
  int bAbs = nFile && (sFile[0] == '/' || sFile[0] == '\\' || (nFile > 1 && sFile[1] == ':'));
  if( nDir && !bAbs && nDir + nFile + 2 < PP_PATH ) {
    memcpy( d, sDir, nDir * sizeof(ppchar) );
    o = nDir;
    if( sDir[nDir - 1] != '/' && sDir[nDir - 1] != '\\' ) d[o++] = '/';
  }
  if( o + nFile >= PP_PATH ) nFile = PP_PATH - 1 - o;
  memcpy( d + o, sFile, nFile * sizeof(ppchar) );
  d[o + nFile] = 0;
}

static FILE* OpenPath( const ppchar* sPath, const char* sMode )
{
#if defined(_WIN32) && defined(PP_WIDE)
  return _wfopen( (const wchar_t*)sPath, sMode[0] == 'w' ? L"wb" : L"rb" );
#else
  char s[PP_PATH * 3];
  ToUtf8( sPath, s, sizeof(s) );
  return fopen( s, sMode );
#endif
}

static char* Trim( char* s )
{
  size_t n;
  s += strspn( s, " \t" );
  n = strlen( s );
  while( n && strchr( " \t\r\n", s[n - 1] ) ) s[--n] = 0;
  return s;
}

static void* NewList( SimpleDataList* l, int tEl, uint64_t n, size_t elSz )
{
  void* p = calloc( (size_t)n + 1, elSz );
  _aList = (void**)realloc( _aList, (_qList + 1) * sizeof(void*) );
  _aList[_qList++] = p;
  l->tEl = tEl;
  l->size = n;
  l->ptr = p;
  return p;
}

static int NewCharList( SimpleDataList* l, const char* s )
{
  memcpy( NewList( l, PP_EL_CHAR, strlen( s ), 1 ), s, strlen( s ) );
  return 1;
}

static void Notify( uint32_t code, uint64_t id )
{
#ifdef _WIN32
  SceneGraph_NMHDR h;
  h.hwndFrom = _hWndGL;
  h.idFrom = _GLId;
  h.code = code;
  h.PtID = id;
  if( _hWndGL ) SendMessageA( (HWND)_hWndParent, WM_NOTIFY, (WPARAM)_GLId, (LPARAM)&h );
#else
  (void)code; (void)id;
#endif
}

static void SetPoints( const PointSelDesc* a, uint64_t n )
{
  uint64_t i;
  _aPt = (PointSelDesc*)realloc( _aPt, (size_t)(n + 1) * sizeof(PointSelDesc) );
  if( n ) memcpy( _aPt, a, (size_t)n * sizeof(PointSelDesc) );
  _qPt = n;
  for( i = 0; i < n; i++ ) if( _aPt[i].ID >= _NextPtID ) _NextPtID = _aPt[i].ID + 1;
  for( i = 0; i < n; i++ ) if( !_aPt[i].ID ) _aPt[i].ID = _NextPtID++;
}

static PointSelDesc* FindPoint( uint64_t id )
{
  uint64_t i;
  for( i = 0; i < _qPt; i++ ) if( _aPt[i].ID == id ) return _aPt + i;
  return NULL;
}

/* *p becomes a point in use on model vertex iVtx, with the next ID and no description */
static void VertexPoint( PointSelDesc* p, uint64_t iVtx )
{
  memset( p, 0, sizeof(*p) );
  p->ID = _NextPtID++;
  p->iPt = (int32_t)iVtx;
  p->CoordX = _aVtx[iVtx * 3];
  p->CoordY = _aVtx[iVtx * 3 + 1];
  p->CoordZ = _aVtx[iVtx * 3 + 2];
  p->bUse = 1;
}

static PD_3DModelSubMeshInfo* AddSubMesh( const char* sName )
{
  PD_3DModelSubMeshInfo* m;
  _aSubMesh = (PD_3DModelSubMeshInfo*)realloc( _aSubMesh, (_qSubMesh + 1) * sizeof(PD_3DModelSubMeshInfo) );
  m = _aSubMesh + _qSubMesh;
  memset( m, 0, sizeof(*m) );
  m->iSubMesh = _qSubMesh++;
  snprintf( m->Name, sizeof(m->Name), "%s", sName );
  m->bUse = 1;
  m->bCCW = 1;
  m->tPrimitives = 4;
  return m;
}

static void AddVtx( float x, float y, float z )
{
  if( !(_qVtx & 1023) ) _aVtx = (float*)realloc( _aVtx, (size_t)(_qVtx + 1024) * 3 * sizeof(float) );
  _aVtx[_qVtx * 3] = x;
  _aVtx[_qVtx * 3 + 1] = y;
  _aVtx[_qVtx * 3 + 2] = z;
  _qVtx++;
}

static void FreeModel( void )
{
  free( _aSubMesh ); _aSubMesh = NULL; _qSubMesh = 0;
  free( _aVtx ); _aVtx = NULL; _qVtx = 0;
  _qPt = 0;
  _ModelID = 0;
}

/* Wavefront OBJ: one sub-mesh per o/g group with its v lines and its faces (as triangles) */
static int ReadObj( const ppchar* sPath, float scale )
{
  PD_3DModelSubMeshInfo* cur = NULL;
  char ln[4096];
  uint32_t i, o = 0;
  FILE* f = OpenPath( sPath, "r" );
  if( !f ) return 0;
  while( fgets( ln, sizeof(ln), f ) ) {
    char* s = Trim( ln );
    float v[6];
    if( (s[0] == 'o' || s[0] == 'g') && (s[1] == ' ' || s[1] == '\t') )
      cur = AddSubMesh( Trim( s + 2 ) );
    else if( s[0] == 'v' && (s[1] == ' ' || s[1] == '\t') ) {
      int k = sscanf( s + 2, "%f %f %f %f %f %f", v, v + 1, v + 2, v + 3, v + 4, v + 5 );
      if( k < 3 ) continue;
      if( !cur ) cur = AddSubMesh( "default" );
      AddVtx( v[0] * scale, v[1] * scale, v[2] * scale );
      cur->qPts++;
      if( k == 6 ) cur->bPtColor = 1;
    }
    else if( s[0] == 'f' && (s[1] == ' ' || s[1] == '\t') ) {
      uint64_t n = 0;
      char* t = strtok( s + 2, " \t" );
      if( !cur ) cur = AddSubMesh( "default" );
      for( ; t; t = strtok( NULL, " \t" ) ) {
        char* sl = strchr( t, '/' );
        if( sl && sl[1] && sl[1] != '/' ) cur->bTCSet = 1;
        n++;
      }
      if( n >= 3 ) { cur->qPrimitives += n - 2; cur->qIdx += 3 * (n - 2); }
    }
  }
  fclose( f );
  for( i = 0; i < _qSubMesh; i++ )
    if( _aSubMesh[i].qPts || _aSubMesh[i].qPrimitives ) {
      _aSubMesh[o] = _aSubMesh[i];
      _aSubMesh[o].iSubMesh = o;
      o++;
    }
  _qSubMesh = o;
  return _qVtx > 0;
}

/* the generated surfaces: a 17 x 17 vertex grid over the shape, one sub-mesh */
static void MakeShape( const PD_3DModelParam* p )
{
  const float PI = 3.14159265f;
  float r = p->Radius > 0 ? p->Radius : 1, r2 = p->Radius2;
  float w = p->vDim[0] > 0 ? p->vDim[0] : 1, h = p->vDim[1] > 0 ? p->vDim[1] : 1;
  /* the angles come in degrees, as the design's parameters hold them */
  float aw = p->vAngleDlt[0] > 0 ? p->vAngleDlt[0] * PI / 180 : 2 * PI, ah = p->vAngleDlt[1] > 0 ? p->vAngleDlt[1] * PI / 180 : PI / 2;
  const char* sName = clSurfaceName[p->tSurface >= 0 && p->tSurface <= 8 ? p->tSurface : 0];
  PD_3DModelSubMeshInfo* m;
  int i, j;
  for( j = 0; j <= 16; j++ )
    for( i = 0; i <= 16; i++ ) {
      float u = i / 16.0f, v = j / 16.0f, a = (u - 0.5f) * aw;
      switch( p->tSurface ) {
        case 2:  AddVtx( r * sinf( a ), (v - 0.5f) * h, -r * cosf( a ) ); break;
        case 3: case 4: case 6:
          AddVtx( r * cosf( v * ah ) * sinf( a ), r * sinf( v * ah ), -r * cosf( v * ah ) * cosf( a ) ); break;
        case 7:  AddVtx( (r + (r2 - r) * v) * sinf( u * 2 * PI ), v * h, -(r + (r2 - r) * v) * cosf( u * 2 * PI ) ); break;
        case 8:  AddVtx( (r2 + (r - r2) * v) * sinf( u * 2 * PI ), (r2 + (r - r2) * v) * cosf( u * 2 * PI ), 0 ); break;
        default: AddVtx( (u - 0.5f) * w, (v - 0.5f) * h, 0 ); break;
      }
    }
  m = AddSubMesh( sName );
  m->bTCSet = 1;
  m->bCCW = !p->bOutside;
  m->qPts = 17 * 17;
  m->qPrimitives = 16 * 16 * 2;
  m->qIdx = m->qPrimitives * 3;
}

static int MakeModel( const PD_3DModelParam* p, const ppchar* sDefPath, uint32_t* modelID )
{
  FreeModel();
  _sDefPath[0] = 0;
  if( sDefPath ) JoinPath( NULL, sDefPath, _sDefPath );
  if( p->tSurface == 5 ) {
    ppchar sPath[PP_PATH];
    JoinPath( _sDefPath, p->strFileName, sPath );
    if( !ReadObj( sPath, p->ModelUse_ScaleFactor > 0 ? p->ModelUse_ScaleFactor : 1 ) ) { FreeModel(); return 0; }
  }
  else
    MakeShape( p );
  *modelID = _ModelID = _NextModelID++;
  return 1;
}

#ifdef _WIN32
/* the model seen from the front (x to the right, y up, z left out), scaled to fit the client area */
typedef struct { float cx, cy, mx, my, scale; } FrontView;

static float FrontDist( const FrontView* v, float X, float Y, int x, int y )
{
  return hypotf( v->cx + (X - v->mx) * v->scale - x, v->cy - (Y - v->my) * v->scale - y );
}

/* a click at (x, y) picks the listed point within a few pixels, else the nearest vertex becomes a new point */
static void PickPoint( int x, int y, int cx, int cy )
{
  float vMin[2] = { 1e30f, 1e30f }, vMax[2] = { -1e30f, -1e30f }, d, dMin = 1e30f;
  FrontView v;
  uint64_t i, iMin = 0;
  for( i = 0; i < _qVtx; i++ ) {
    vMin[0] = fminf( vMin[0], _aVtx[i * 3] ); vMax[0] = fmaxf( vMax[0], _aVtx[i * 3] );
    vMin[1] = fminf( vMin[1], _aVtx[i * 3 + 1] ); vMax[1] = fmaxf( vMax[1], _aVtx[i * 3 + 1] );
  }
  v.cx = cx / 2.0f;
  v.cy = cy / 2.0f;
  v.mx = (vMin[0] + vMax[0]) / 2;
  v.my = (vMin[1] + vMax[1]) / 2;
  v.scale = fminf( vMax[0] > vMin[0] ? cx / (vMax[0] - vMin[0]) : 1e30f, vMax[1] > vMin[1] ? cy / (vMax[1] - vMin[1]) : 1e30f );
  if( v.scale >= 1e30f ) v.scale = 1;
  for( i = 0; i < _qPt; i++ )
    if( (d = FrontDist( &v, _aPt[i].CoordX, _aPt[i].CoordY, x, y )) < dMin ) { dMin = d; iMin = i; }
  if( dMin <= 5 ) { Notify( PP_NM_POINT_CHANGED, _aPt[iMin].ID ); return; }
  for( i = 0, dMin = 1e30f; i < _qVtx; i++ )
    if( (d = FrontDist( &v, _aVtx[i * 3], _aVtx[i * 3 + 1], x, y )) < dMin ) { dMin = d; iMin = i; }
  _aPt = (PointSelDesc*)realloc( _aPt, (size_t)(_qPt + 1) * sizeof(PointSelDesc) );
  VertexPoint( _aPt + _qPt++, iMin );
  Notify( PP_NM_POINT_ADD, _aPt[_qPt - 1].ID );
}

static LRESULT CALLBACK GLWndProc( HWND hWnd, UINT msg, WPARAM wParam, LPARAM lParam )
{
  if( msg == WM_SETFOCUS ) Notify( PP_NM_CLEAR_FOCUS, 0 );
  else if( msg == WM_LBUTTONDOWN ) {
    RECT rc;
    SetFocus( hWnd );
    GetClientRect( hWnd, &rc );
    if( _bPointSel && _qVtx ) PickPoint( (short)LOWORD( lParam ), (short)HIWORD( lParam ), rc.right, rc.bottom );
  }
  return DefWindowProcA( hWnd, msg, wParam, lParam );
}
#endif

PP_API int CreateNativeGLWnd( void** phWndGL, int x, int y, int cx, int cy, void* hWndParent, uint32_t id )
{
#ifdef _WIN32
  static ATOM atom;
  if( !atom ) {
    WNDCLASSA wc;
    memset( &wc, 0, sizeof(wc) );
    wc.lpfnWndProc = GLWndProc;
    wc.hInstance = GetModuleHandleA( NULL );
    wc.hCursor = LoadCursor( NULL, IDC_ARROW );
    wc.hbrBackground = (HBRUSH)GetStockObject( GRAY_BRUSH );
    wc.lpszClassName = "PointPickerGLWnd";
    atom = RegisterClassA( &wc );
  }
  _hWndGL = CreateWindowExA( 0, "PointPickerGLWnd", "", WS_CHILD | WS_VISIBLE, x, y, cx, cy, (HWND)hWndParent,
                             (HMENU)(UINT_PTR)id, GetModuleHandleA( NULL ), NULL );
  if( !_hWndGL ) return 0;
#else
  (void)x; (void)y; (void)cx; (void)cy;
  _hWndGL = &_GLId;
#endif
  _hWndParent = hWndParent;
  _GLId = id;
  *phWndGL = _hWndGL;
  return 1;
}

PP_API int ChangeNativeGLWnd( int x, int y, int cx, int cy, int bHide, int bRepaint )
{
  if( !_hWndGL ) return 0;
#ifdef _WIN32
  MoveWindow( (HWND)_hWndGL, x, y, cx, cy, bRepaint );
  ShowWindow( (HWND)_hWndGL, bHide ? SW_HIDE : SW_SHOW );
#else
  (void)x; (void)y; (void)cx; (void)cy; (void)bHide; (void)bRepaint;
#endif
  return 1;
}

PP_API int DestroyNativeGLWnd( int bFreeModel )
{
  if( !_hWndGL ) return 0;
#ifdef _WIN32
  DestroyWindow( (HWND)_hWndGL );
#endif
  _hWndGL = NULL;
  if( bFreeModel ) FreeModel();
  return 1;
}

PP_API int GetParentWndRect( int* wndState, double* l, double* t, double* w, double* h )
{
  if( !_bRect ) return 0;
  *wndState = _WndState;
  *l = _vRect[0]; *t = _vRect[1]; *w = _vRect[2]; *h = _vRect[3];
  return 1;
}

PP_API int SetParentWndRect( int wndState, double l, double t, double w, double h )
{
  _WndState = wndState;
  _vRect[0] = l; _vRect[1] = t; _vRect[2] = w; _vRect[3] = h;
  _bRect = 1;
  return 1;
}

PP_API int GetDrawDesc( SceneGraph_DrawDesc* d ) { *d = _Draw; return 1; }
PP_API int SetDrawDesc( const SceneGraph_DrawDesc* d ) { _Draw = *d; return 1; }
PP_API int SetDefaultViewPose( int bTwisted ) { _bTwisted = bTwisted; return 1; }
PP_API int Activate3DPointSel( void ) { _bPointSel = 1; return 1; }

PP_API int GetViewConfigXml( SimpleDataList* l )
{
  char s[512];
  int i, o = snprintf( s, sizeof(s), "<ViewConfig Pose=\"%d\"", _bTwisted );
  for( i = 0; i < 8; i++ )
    if( i == 4 ) o += snprintf( s + o, sizeof(s) - o, " %s=\"%g\"", clDrawAttr[i], _Draw.PtSelImgSz );
    else o += snprintf( s + o, sizeof(s) - o, " %s=\"%d\"", clDrawAttr[i], ((int32_t*)&_Draw)[i] );
  snprintf( s + o, sizeof(s) - o, "/>" );
  return NewCharList( l, s );
}

static const char* Attr( const char* sXml, const char* sName )
{
  char s[64];
  const char* p;
  snprintf( s, sizeof(s), " %s=\"", sName );
  p = strstr( sXml, s );
  return p ? p + strlen( s ) : NULL;
}

PP_API int SetViewConfigXml( const ppchar* xml )
{
  char s[4096];
  const char* p;
  int i, bRead = 0;
  ToUtf8( xml, s, sizeof(s) );
  if( (p = Attr( s, "Pose" )) != NULL ) { _bTwisted = atoi( p ); bRead = 1; }
  for( i = 0; i < 8; i++ )
    if( (p = Attr( s, clDrawAttr[i] )) != NULL ) {
      if( i == 4 ) _Draw.PtSelImgSz = (float)atof( p );
      else ((int32_t*)&_Draw)[i] = atoi( p );
      bRead = 1;
    }
  return bRead;
}

PP_API int Set3DModelTexFromFile( const ppchar* path )
{
  FILE* f = OpenPath( path, "rb" );
  if( !f ) return 0;
  fclose( f );
  JoinPath( NULL, path, _sTex );
  return 1;
}

PP_API int Reset3DModelTex( void ) { _sTex[0] = 0; return 1; }

PP_API int Generate3DModel( uint32_t* modelID, PD_3DModelParam param, const ppchar* defaultPath )
{
  return MakeModel( &param, defaultPath, modelID );
}

PP_API int Load3DModel( uint32_t* modelID, const ppchar* configFile, const ppchar* ccsName, const ppchar* defaultPath )
{
  PD_3DModelParam p;
  memset( &p, 0, sizeof(p) );
  p.ModelUse_ScaleFactor = 1;
  if( PPLen( configFile ) ) {
    ppchar sPath[PP_PATH];
    char ln[2048];
    FILE* f;
    JoinPath( defaultPath, configFile, sPath );
    if( !(f = OpenPath( sPath, "r" )) ) return 0;
    while( fgets( ln, sizeof(ln), f ) ) {
      char* eq = strchr( ln, '=' ), *k = ln, *v;
      int i;
      if( !eq ) continue;
      *eq = 0;
      k = Trim( k );
      v = Trim( eq + 1 );
      if( !strcmp( k, "Surface" ) ) {
        p.tSurface = atoi( v );
        for( i = 0; i < 9; i++ ) if( !strcmp( v, clSurfaceName[i] ) ) p.tSurface = i;
      }
      else if( !strcmp( k, "File" ) ) FromUtf8( v, p.strFileName, PP_PATH );
      else if( !strcmp( k, "Radius" ) ) p.Radius = (float)atof( v );
      else if( !strcmp( k, "Radius2" ) ) p.Radius2 = (float)atof( v );
      else if( !strcmp( k, "Width" ) ) p.vDim[0] = (float)atof( v );
      else if( !strcmp( k, "Height" ) ) p.vDim[1] = (float)atof( v );
      else if( !strcmp( k, "AngleW" ) ) p.vAngleDlt[0] = (float)atof( v );
      else if( !strcmp( k, "AngleH" ) ) p.vAngleDlt[1] = (float)atof( v );
      else if( !strcmp( k, "Outside" ) ) p.bOutside = atoi( v );
    }
    fclose( f );
  }
  if( PPLen( ccsName ) ) {
    char s[256];
    int i;
    ToUtf8( ccsName, s, sizeof(s) );
    for( i = 0; i < 9 && strcmp( s, clSurfaceName[i] ); i++ );
    if( i == 9 ) return 0;
    p.tSurface = i;
  }
  return MakeModel( &p, defaultPath, modelID );
}

PP_API int Get3DModelSubMeshInfo( SimpleDataList* l, uint32_t modelID )
{
  if( modelID != _ModelID ) return 0;
  memcpy( NewList( l, PP_EL_SUBMESHINFO, _qSubMesh, sizeof(PD_3DModelSubMeshInfo) ), _aSubMesh,
          _qSubMesh * sizeof(PD_3DModelSubMeshInfo) );
  return 1;
}

PP_API int Change3DModelSubMeshUsage( uint32_t meshIdx, uint32_t modelID, int bUse )
{
  if( modelID != _ModelID || meshIdx >= _qSubMesh ) return 0;
  _aSubMesh[meshIdx].bUse = bUse != 0;
  return 1;
}

PP_API int Get3DModelSubMeshSelCSV( SimpleDataList* l, uint32_t modelID )
{
  char* s;
  uint32_t i;
  if( modelID != _ModelID ) return 0;
  s = (char*)calloc( _qSubMesh + 1, 2 );
  for( i = 0; i < _qSubMesh; i++ ) strcat( strcat( s, i ? "," : "" ), _aSubMesh[i].bUse ? "1" : "0" );
  NewCharList( l, s );
  free( s );
  return 1;
}

PP_API int Set3DModelSubMeshSelCSV( const char* csv, uint32_t modelID )
{
  uint32_t i;
  if( modelID != _ModelID || !csv ) return 0;
  for( i = 0; i < _qSubMesh && *csv; i++ ) {
    _aSubMesh[i].bUse = atoi( csv ) != 0;
    csv += strcspn( csv, "," );
    if( *csv ) csv++;
  }
  return 1;
}

PP_API int ClearDynDataList( SimpleDataList* l )
{
  while( _qList ) free( _aList[--_qList] );
  if( l ) memset( l, 0, sizeof(*l) );
  return 1;
}

PP_API int CanGenerate3DModelMarkerPoints( int* n )
{
  *n = (int)_qVtx;
  return _qVtx > 0;
}

PP_API int Generate3DModelMarkerPoints( int level )
{
  uint64_t qMax, step, i;
  if( !_qVtx ) return 0;
  qMax = (uint64_t)8 << (2 * ((level < 1 ? 1 : level > 4 ? 4 : level) - 1));
  step = (_qVtx + qMax - 1) / qMax;
  _qPt = (_qVtx + step - 1) / step;
  _aPt = (PointSelDesc*)realloc( _aPt, (size_t)(_qPt + 1) * sizeof(PointSelDesc) );
  for( i = 0; i < _qPt; i++ ) {
    char s[32];
    VertexPoint( _aPt + i, i * step );
    snprintf( s, sizeof(s), "Marker %d", (int)(i + 1) );
    FromUtf8( s, _aPt[i].Desc, 72 );
  }
  Notify( PP_NM_NEW_LIST, 0 );
  return (int)_qPt;
}

PP_API int Set3DPointSelDescList( const SimpleDataList* l )
{
  if( l->size && l->tEl != PP_EL_POINTSELDESC ) return 0;
  SetPoints( (const PointSelDesc*)l->ptr, l->size );
  Notify( PP_NM_NEW_LIST, 0 );
  return 1;
}

PP_API int Get3DPointSelDescList( SimpleDataList* l )
{
  if( !_ModelID ) return 0;
  memcpy( NewList( l, PP_EL_POINTSELDESC, _qPt, sizeof(PointSelDesc) ), _aPt, (size_t)_qPt * sizeof(PointSelDesc) );
  return 1;
}

PP_API int Set3DPointSelDescArray( const PointSelDesc* pts, uint64_t count )
{
  SetPoints( pts, count );
  Notify( PP_NM_NEW_LIST, 0 );
  return 1;
}

PP_API int Set3DPointSelDesc( const PointSelDesc* d, uint64_t id )
{
  PointSelDesc* p = FindPoint( id );
  if( !p ) return 0;
  *p = *d;
  p->ID = id;
  return 1;
}

PP_API int Get3DPointSelDesc( uint64_t id, PointSelDesc* d )
{
  PointSelDesc* p = FindPoint( id );
  if( !p ) return 0;
  *d = *p;
  return 1;
}

PP_API int DeleteSelectedPoint( uint64_t id )
{
  PointSelDesc* p = FindPoint( id );
  if( !p ) return 0;
  memmove( p, p + 1, (size_t)(_aPt + --_qPt - p) * sizeof(PointSelDesc) );
  Notify( PP_NM_POINT_REMOVE, id );
  return 1;
}

/* INI point file: one [Point<n>] section per point with ID, Index, Coord, TexCoord, Desc, Use */
PP_API int Save3DPointSelDescListToFile( const ppchar* path )
{
  ppchar sPath[PP_PATH];
  uint64_t i;
  FILE* f;
  JoinPath( _sDefPath, path, sPath );
  if( !(f = OpenPath( sPath, "w" )) ) return 0;
  for( i = 0; i < _qPt; i++ ) {
    const PointSelDesc* p = _aPt + i;
    char s[300];
    ToUtf8( p->Desc, s, sizeof(s) );
    fprintf( f, "[Point%llu]\nID=%llu\nIndex=%d\nCoord=%.9g %.9g %.9g\nTexCoord=%d %.9g %.9g %.9g\nDesc=%s\nUse=%d\n\n",
             (unsigned long long)i + 1, (unsigned long long)p->ID, p->iPt, p->CoordX, p->CoordY, p->CoordZ,
             p->bTCSet, p->TCU, p->TCV, p->TCW, s, p->bUse );
  }
  return fclose( f ) == 0;
}

PP_API int Load3DPointSelDescListFromFile( const ppchar* path )
{
  ppchar sPath[PP_PATH];
  char ln[1024];
  PointSelDesc* a = NULL, * p = NULL;
  uint64_t n = 0;
  FILE* f;
  JoinPath( _sDefPath, path, sPath );
  if( !(f = OpenPath( sPath, "r" )) ) return 0;
  while( fgets( ln, sizeof(ln), f ) ) {
    char* s = Trim( ln ), * v = strchr( s, '=' );
    if( s[0] == '[' ) {
      a = (PointSelDesc*)realloc( a, (size_t)(n + 1) * sizeof(PointSelDesc) );
      p = a + n++;
      memset( p, 0, sizeof(*p) );
      p->bUse = 1;
      continue;
    }
    if( !p || !v ) continue;
    *v++ = 0;
    if( !strcmp( s, "ID" ) ) p->ID = strtoull( v, NULL, 10 );
    else if( !strcmp( s, "Index" ) ) p->iPt = atoi( v );
    else if( !strcmp( s, "Coord" ) ) sscanf( v, "%f %f %f", &p->CoordX, &p->CoordY, &p->CoordZ );
    else if( !strcmp( s, "TexCoord" ) ) sscanf( v, "%d %f %f %f", &p->bTCSet, &p->TCU, &p->TCV, &p->TCW );
    else if( !strcmp( s, "Desc" ) ) FromUtf8( v, p->Desc, 72 );
    else if( !strcmp( s, "Use" ) ) p->bUse = atoi( v );
  }
  fclose( f );
  SetPoints( a, n );
  free( a );
  Notify( PP_NM_NEW_LIST, 0 );
  return 1;
}
