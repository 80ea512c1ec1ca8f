/*
 * Holds one skill's name, description, slot number and the texture paths for its button's pressed,
 * hover and idle states. Objects of this class only store data and have no behaviour of their own.
 */
using System;
using SepulcherCommon.Enums;

namespace Sepulcher.ClientSide.Information {
    public class Skill {

        public String Name { get; set; }
        public String Description { get; set; }
        public SkillNumber SkillNumber { get; set; }

        public String PathTexture_PRESSED { get; set; }
        public String PathTexture_HOVER { get; set; }
        public String PathTexture_NOTAFFECTED { get; set; }

        /// <summary>
        /// The parameter order puts the not-affected path before the hover path, which differs from
        /// the order of the properties, so callers must pass pressed, idle, hover.
        /// </summary>
        public Skill(SkillNumber skillnumber, String name, String description,
            String pathTexturePressed, String pathTextureNotAffected, String pathTextureHover) {
            this.Name = name;
            this.Description = description;
            this.SkillNumber = skillnumber;

            this.PathTexture_PRESSED = pathTexturePressed;
            this.PathTexture_HOVER = pathTextureHover;
            this.PathTexture_NOTAFFECTED = pathTextureNotAffected;
        }
    }
}
