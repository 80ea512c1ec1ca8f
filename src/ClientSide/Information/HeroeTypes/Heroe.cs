/*
 * Describes a selectable hero. Its name and ModelType are fixed at construction, and its portrait
 * and icon paths sit in protected fields for subclasses to set. It carries max and actual
 * attributes plus skills keyed by slot, and GetHeroe turns a ModelType into a new concrete hero.
 */
using System.Collections.Generic;
using SepulcherCommon.Enums;

namespace Sepulcher.ClientSide.Information.HeroeTypes
{
    /// <summary>
    /// A hero the player can choose: its name, model, portraits, attributes and skills.
    /// </summary>
    abstract class Heroe
    {
        protected string pathMenuInformation;
        protected string pathSmallMenuIcon_SELECTED;
        protected string pathSmallMenuIcon_HOVER;
        protected string pathSmallMenuIcon_NOTSELECTED;

        public string Name { get; private set; }
        public ModelType ModelType { get; private set; }
        public HeroeAttributes MaxAttr { get; set; }
        public HeroeAttributes ActualAttr { get; set; }
        public Dictionary<SkillNumber, Skill> skills = new Dictionary<SkillNumber, Skill>();

        protected Heroe(string name, ModelType modelType)
        {
            Name = name;
            ModelType = modelType;
        }

        public string PathMenuInformation
        {
            get { return pathMenuInformation; }
        }

        public string PathSmallMenuIcon_NOTSELECTED
        {
            get { return pathSmallMenuIcon_NOTSELECTED; }
        }

        public string PathSmallMenuIcon_HOVER
        {
            get { return pathSmallMenuIcon_HOVER; }
        }

        /// <summary>
        /// Returns the SELECTED path; PRESSED and SELECTED name one value.
        /// </summary>
        public string PathSmallMenuIcon_PRESSED
        {
            get { return pathSmallMenuIcon_SELECTED; }
        }

        public static Heroe GetHeroe(ModelType modelType)
        {
            // REVIA equals Priest and SIOFOR equals Warrior, so Priest gives Revia and Warrior
            // gives Siofor; every other value, Wizard, Zombie or SPEAR alike, gives Fler.
            switch (modelType)
            {
                case ModelType.REVIA:
                    return new Revia();
                case ModelType.SIOFOR:
                    return new Siofor();
                default:
                    return new Fler();
            }
        }
    }
}
