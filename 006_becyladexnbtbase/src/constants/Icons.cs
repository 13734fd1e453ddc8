namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Icon numbers of a screen device (TTScreenDevice.Icon). The header control offers 0 (none)
    /// and 2 (light); FormMain's servus search takes 2 as lights and 6 and 8 both as the motor
    /// category.
    /// </summary>
    public enum Icons
    {
        /// <summary>Light.</summary>
        Light = 2,
        /// <summary>Curtain of a building (the motor icon every motor gets).</summary>
        BuildingCurtain = 6,
        /// <summary>Horizontal curtain; a motor shows it as <see cref="BuildingCurtain"/>.</summary>
        CurtainHorizontal = 8,
        /// <summary>Vertical curtain; a motor shows it as <see cref="BuildingCurtain"/>. Not fixed by the code base: numbered after the highest icon the code names (11).</summary>
        CurtainVertical = 12,
    }
}
