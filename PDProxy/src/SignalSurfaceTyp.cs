/*
 * Enumerations for signal class, signal direction, image plug, surface shape and surface profile;
 * class and direction each come as a combinable bit-flag set and as a single-value list ending in
 * Undef.
 */
namespace PDProxy
{
    /// <summary>
    /// Each member is a distinct power of two, so values can be OR-combined; All sets all seven
    /// bits, value 127.
    /// </summary>
    public enum SignalClassFlag
    {
        None = 0,
        Unspecific = 1 << 0,
        Image = 1 << 1,
        Light = 1 << 2,
        Audio = 1 << 3,
        Sound = 1 << 4,
        Network = 1 << 5,
        Data = 1 << 6,
        All = Unspecific | Image | Light | Audio | Sound | Network | Data
    }

    public enum SignalClassTyp
    {
        Unspecific,
        Image,
        Light,
        Audio,
        Sound,
        Network,
        Data,
        Undef
    }

    public enum SignalDirectionFlag
    {
        None = 0,
        In = 1 << 0,
        Out = 1 << 1,
        All = In | Out
    }

    public enum SignalDirectionTyp
    {
        In,
        Out,
        Undef
    }

    public enum SignalImagePlugTyp
    {
        Unspecific,
        HDMI,
        DP,
        Limit_Normal,
        /// <summary>
        /// Network shares the value 3 with Limit_Normal, so USB is 4 and Undef 5.
        /// </summary>
        Network = Limit_Normal,
        USB,
        Undef
    }

    public enum SurfaceTyp
    {
        Unspecific,
        Planar_Plane,
        Round_Cave,
        Dome,
        Panadome,
        Arbitrary,
        Dome_Equirectangular,
        Cone,
        Disc,
        Undef
    }

    public enum SurfaceProfileTyp
    {
        Unspecific,
        Pure_2D,
        Pure_3D,
        Undef
    }
}
