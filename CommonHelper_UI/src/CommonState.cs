namespace CommonHelper_UI
{
  /// <summary>
  /// Result of a call into a native library: Result (alias okay) on success, Error when the call failed;
  /// the library's own error code comes back beside it.
  /// </summary>
  public enum CommonState
  {
    Result = 0,
    Error = 1,
    Undef = 2,
    okay = Result,
  }
}
