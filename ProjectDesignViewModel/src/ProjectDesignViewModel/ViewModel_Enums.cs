using PDProxy;

namespace ProjectDesignViewModel
{
    /// <summary>Interface kinds; each value is the PDProxy.ItemTyp of that interface item.</summary>
    public enum InterfaceTyp
    {
        ImgIn = ItemTyp.Interface_Image_Signal_In,
        ImgOut = ItemTyp.Interface_Image_Signal_Out,
        LightIn = ItemTyp.Interface_Light_Signal_In,
        LightOut = ItemTyp.Interface_Light_Signal_Out,
        DataIn = ItemTyp.Interface_Data_Signal_In,
        DataOut = ItemTyp.Interface_Data_Signal_Out,
        Network = ItemTyp.Interface_Network
    }

    /// <summary>How an element prefers to be drawn: surfaces (and their interfaces) as IrisRing, the rest by default.</summary>
    public enum PreferedElementViewTyp
    {
        Unspecific = 0,
        Default = Unspecific,
        IrisRing = 1
    }

    public interface IPreferedElementViewTyp
    {
        PreferedElementViewTyp PreferedElementView { get; }
    }

    public delegate void ParamElement_Destroyed_EventHandler(ParamElement sender);
    public delegate void ParamElement_ValueChanged_EventHandler(ParamElement sender);
    public delegate void ParamElement_SettingsChanged_EventHandler(ParamElement sender);
}
