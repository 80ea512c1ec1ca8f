/*
 * Sets up the hero named REVIA: the constructor passes that name and ModelType.REVIA to the base,
 * then fills in portrait texture paths, two attribute sets and five skills. All of it is fixed
 * data set once at construction.
 */
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommon.Enums;
using Microsoft.Xna.Framework.Content;

namespace Sepulcher.ClientSide.Information.HeroeTypes
{
    class Revia : Heroe
    {
        /// <summary>
        /// The attributes start below their maximum: the first three values start at 8 against a
        /// maximum of 11, while the fourth starts already equal to its maximum of 2.
        /// </summary>
        public Revia(): base("REVIA", ModelType.REVIA)
        {
            // The selected and not-selected icons point at the same texture, so only the hover
            // state looks different.
            pathMenuInformation = "UI/bottomGameUI/heroes/priestPortraitInfo";
            pathSmallMenuIcon_SELECTED = "UI/bottomGameUI/heroes/priestPortrait";
            pathSmallMenuIcon_HOVER = "UI/bottomGameUI/heroes/priestPortrait_HOVER";
            pathSmallMenuIcon_NOTSELECTED = "UI/bottomGameUI/heroes/priestPortrait";

            //wielkość życia 11 siły 2
            MaxAttr = new HeroeAttributes(11, 11, 11, 2);
            //init attributes
            ActualAttr = new HeroeAttributes(8, 8, 8, 2);


            // Each skill is stored under the same SkillNumber it is built with. Each gets a name,
            // a parameter text and three button textures for its down, up and hover states, and
            // all five share the same parameter text.
            skills.Add(SkillNumber.FIRST, new Skill(SkillNumber.FIRST, "LIGHTNING_BOLT", "range:5,dmaage:1", 
                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_UP", "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_HOVER"));

            skills.Add(SkillNumber.SECOND, new Skill(SkillNumber.SECOND, "LIGHTNING_BOLT2", "range:5,dmaage:1",
               "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_DOWN",
               "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_UP", "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_HOVER"));

            skills.Add(SkillNumber.THIRD, new Skill(SkillNumber.THIRD, "TELEPORT", "range:5,dmaage:1",
                "UI/bottomGameUI/skills/wizard_skills/TELEPORT_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/TELEPORT_UP", "UI/bottomGameUI/skills/wizard_skills/TELEPORT_HOVER"));

            skills.Add(SkillNumber.FOURTH, new Skill(SkillNumber.FOURTH, "METEOR", "range:5,dmaage:1", 
                "UI/bottomGameUI/skills/wizard_skills/METEOR_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/METEOR_UP", "UI/bottomGameUI/skills/wizard_skills/METEOR_HOVER"));

            skills.Add(SkillNumber.FIFTH, new Skill(SkillNumber.FIFTH, "armagedon", "range:5,dmaage:1", 
                "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_UP", "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_HOVER"));         
        }
    }
}
