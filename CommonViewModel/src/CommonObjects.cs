namespace CommonViewModel
{
  /// <summary>Two objects kept together.</summary>
  public class CommonObjectPair<T1, T2>
  {
    public CommonObjectPair(T1 o1, T2 o2)
    {
      Object1 = o1;
      Object2 = o2;
    }
    public T1 Object1 { get; }
    public T2 Object2 { get; }
  }

  /// <summary>Three objects kept together; the first can be replaced.</summary>
  public class CommonObjectTriple<T1, T2, T3>
  {
    public CommonObjectTriple(T1 o1, T2 o2, T3 o3)
    {
      Object1 = o1;
      Object2 = o2;
      Object3 = o3;
    }
    public T1 Object1 { get; set; }
    public T2 Object2 { get; }
    public T3 Object3 { get; }
  }
}
