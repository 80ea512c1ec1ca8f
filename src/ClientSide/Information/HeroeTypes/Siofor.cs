/*
 * Defines one playable hero type for the client. The constructor passes a display name and model
 * type to the Heroe base. It then fills the inherited UI path fields, the attribute sets and the
 * skill table. Everything is fixed at construction, so every new instance has the same five skills
 * and starting attributes.
 */
using SepulcherCommon.Enums;

namespace Sepulcher.ClientSide.Information.HeroeTypes
{
    class Siofor : Heroe
    {
        public Siofor()
            : base("Siofor", ModelType.SIOFOR)
        {
            // These are content paths rather than textures, so nothing is loaded here; a wrong
            // path only fails when something later loads it through a ContentManager.
            pathMenuInformation = "UI/bottomGameUI/heroes/warriorPortraitInfo";
            // The selected and not-selected icons use the same path, so the small icon looks the
            // same in those two states; only hover has its own image.
            pathSmallMenuIcon_SELECTED = "UI/bottomGameUI/heroes/warriorPortrait";
            pathSmallMenuIcon_HOVER = "UI/bottomGameUI/heroes/warriorPortrait_HOVER";
            pathSmallMenuIcon_NOTSELECTED = "UI/bottomGameUI/heroes/warriorPortrait";

            // Max and actual attributes are built as two separate instances with the same values,
            // so the hero starts with actual equal to max and changing one does not touch the
            // other.
            MaxAttr = new HeroeAttributes(10, 10, 10, 2);
            ActualAttr = new HeroeAttributes(10, 10, 10, 2);

            // Each skill is keyed by its SkillNumber, and the same number is also passed into the
            // Skill, so the entry knows its own slot. The remaining arguments are a name, a
            // key:value description string, and the content paths for its DOWN, UP and HOVER
            // images.
            skills.Add(SkillNumber.ONE, new Skill( SkillNumber.ONE,
                                                           "LIGHTNING_BOLT",
                                                           "range:5,dmaage:1",
                                                           "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_DOWN",
                                                           "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_UP",
                                                           "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT_HOVER"));

            skills.Add(SkillNumber.TWO, new Skill(SkillNumber.TWO,
                                                              "LIGHTNING_BOLT2",
                                                              "range:5,dmaage:1",
                                                              "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_DOWN",
                                                              "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_UP",
                                                              "UI/bottomGameUI/skills/wizard_skills/LIGHTNING_BOLT2_HOVER"));

            skills.Add(SkillNumber.THREE, new Skill(SkillNumber.THREE,
                                                         "TELEPORT",
                                                         "range:5,dmaage:1",
                                                         "UI/bottomGameUI/skills/wizard_skills/TELEPORT_DOWN",
                                                         "UI/bottomGameUI/skills/wizard_skills/TELEPORT_UP",
                                                         "UI/bottomGameUI/skills/wizard_skills/TELEPORT_HOVER"));

            skills.Add(SkillNumber.FOUR, new Skill(SkillNumber.FOUR,
                                                            "METEOR",
                                                            "range:5,dmaage:1",
                                                            "UI/bottomGameUI/skills/wizard_skills/METEOR_DOWN",
                                                            "UI/bottomGameUI/skills/wizard_skills/METEOR_UP",
                                                            "UI/bottomGameUI/skills/wizard_skills/METEOR_HOVER"));

            skills.Add(SkillNumber.FIVE, new Skill(SkillNumber.FIVE,
                                                            "armagedon",
                                                            "range:5,dmaage:1",
                                                            "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_DOWN",
                                                            "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_UP",
            "UI/bottomGameUI/skills/wizard_skills/ARMAGEDON_HOVER"));
        }
    }
}
