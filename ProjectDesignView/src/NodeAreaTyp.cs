namespace ProjectDesignView
{
    /// <summary>The node area a View_NodeArea_Interface shows; Defect and Undef bound the valid range.</summary>
    public enum NodeAreaTyp
    {
        Defect = 0,
        Image_Signal_In,
        Image_Signal_Out,
        Light_Signal_In,
        Light_Signal_Out,
        Data_Signal_In,
        Data_Signal_Out,
        NetworkAdapter,
        Canvas,
        Undef
    }
}
