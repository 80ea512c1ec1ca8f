namespace SepulcherCommon.Enums
{
    /// <summary>
    /// The loaded models, and the heroes' types named after the model each of them wears.
    /// </summary>
    public enum ModelType
    {
        Priest,
        Warrior,
        WarriorWeapon,
        Fleur,
        Zombie,
        MELO,
        JAREK_MAIN,
        BORIS_MAIN,
        SPEAR,
        Wizard = Fleur,
        REVIA = Priest,
        SIOFOR = Warrior
    }
}
