/*
 * Defines the wizard hero, named "FLER" and shown with the Wizard model. The constructor sets the
 * portrait texture paths, gives the hero both maximum and current attributes, and registers five
 * skills, one for each SkillNumber from FIRST to FIFTH. Each skill carries its name, a description
 * string and three button texture paths; all five share the same description string.
 */
using SepulcherCommon.Enums;

namespace Sepulcher.ClientSide.Information.HeroeTypes {
	class Fler : Heroe {

		public Fler()
			: base("FLER",ModelType.Wizard) {


            this.pathMenuInformation = "UI/bottomGameUI/heroes/wizardPortraitInfo";
            // The selected and not-selected portraits use the same texture, so only hover changes
            // how the icon looks.
            this.pathSmallMenuIcon_SELECTED = "UI/bottomGameUI/heroes/wizardPortrait";
            this.pathSmallMenuIcon_HOVER = "UI/bottomGameUI/heroes/wizardPortrait_HOVER";
            this.pathSmallMenuIcon_NOTSELECTED = "UI/bottomGameUI/heroes/wizardPortrait";

			// Arguments are lives, armor, speed, actions; the wizard starts with full lives.
			this.MaxAttr = new HeroeAttributes(6, 14, 11, 2);
			// Current armor (10) and speed (10) start below their maximums (14 and 11), while
			// lives and actions start at their maximums.
			this.ActualAttr = new HeroeAttributes(6, 10, 10, 2);

            // Skill takes its texture paths in the order pressed, not-affected, hover, so the DOWN
            // texture is the pressed state and the UP texture is the idle state.
            this.skills.Add(SkillNumber.FIRST, new Skill(SkillNumber.FIRST, "LIGHTNING_BOLT", "range:5,dmaage:1",

                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_UP",
                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_HOVER"

                )
                );

            this.skills.Add(SkillNumber.SECOND, new Skill(SkillNumber.SECOND, "LIGHTNING_BOLT2", "range:5,dmaage:1",

                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_UP",
                "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_HOVER")

                );

            this.skills.Add(SkillNumber.THIRD, new Skill(SkillNumber.THIRD, "TELEPORT", "range:5,dmaage:1",

                "UI/bottomGameUI/skills/wizard_skills/TELEPORT_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/TELEPORT_UP",
                "UI/bottomGameUI/skills/wizard_skills/TELEPORT_HOVER")

                );

            this.skills.Add(SkillNumber.FOURTH, new Skill(SkillNumber.FOURTH, "METEOR", "range:5,dmaage:1",

                "UI/bottomGameUI/skills/wizard_skills/METEOR_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/METEOR_UP",
                "UI/bottomGameUI/skills/wizard_skills/METEOR_HOVER")

                );

            this.skills.Add(SkillNumber.FIFTH, new Skill(SkillNumber.FIFTH, "armagedon", "range:5,dmaage:1",

                "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_DOWN",
                "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_UP",
                "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_HOVER")

                );
		}
	}
}
