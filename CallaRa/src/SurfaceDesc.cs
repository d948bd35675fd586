namespace CallaRa
{
    /// <summary>
    /// Enumeration for type of surface profile
    /// </summary>
    public enum SurfaceProfileTyp : int
    {
        /// <summary>
        /// Unspecific surface profile
        /// </summary>
        Unspecific = 0,

        /// <summary>
        /// 2D surface profile
        /// </summary>
        Pure_2D,

        /// <summary>
        /// 3D surface profile
        /// </summary>
        Pure_3D,

        /// <summary>
        /// Undefined surface profile
        /// </summary>
        Undef
    }


    /// <summary>
    /// Enumeration for type of 3D surface
    /// </summary>
    public enum SurfaceTyp : int
    {
        /// <summary>
        /// Unspecific surface
        /// </summary>
        Unspecific = 0,

        /// <summary>
        /// Planar plane
        /// </summary>
        Planar_Plane,

        /// <summary>
        /// Round cave
        /// </summary>
        Round_Cave,

        /// <summary>
        /// Dome
        /// </summary>
        Dome,

        /// <summary>
        /// Panadome
        /// </summary>
        Panadome,

        /// <summary>
        /// Arbitrary surface
        /// </summary>
        Arbitrary,

        /// <summary>
        /// Equirectangular dome
        /// </summary>
        Dome_Equirectangular,

        /// <summary>
        /// Cone surface
        /// </summary>
        Cone,

        /// <summary>
        /// Disc
        /// </summary>
        Disc,

        /// <summary>
        /// Undefined surface
        /// </summary>
        Undef,

        surStanford = Arbitrary
    }
}
