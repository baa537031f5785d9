/*
 * Holds fixed character-creation data that callers read by key. BackgroundData gives each
 * background a Bonus number and a list of skill point grants. NameAndBackgrounds gives each
 * background and gender pair a display name, a story and two images. The private story strings are
 * used only to fill that second table. Each of the five backgrounds in BackgroundData has both a
 * Male and a Female entry in NameAndBackgrounds, so a background found in one table can be looked
 * up in the other for either gender.
 */
using System.Collections.Generic;
using System.Drawing;

using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.ResLib.Constants
{
    public static class BackgroundConstants
    {
        /// <summary>
        /// These story texts are private, so callers reach them only through the Background element
        /// of NameAndBackgrounds. Each text is used by exactly one entry there.
        /// </summary>
        private const string AxemanStory =
            "His mother died when he was at a young age, and his father had left. With nobody to care for him, Frank had to survive on his own. He is used to take any kind of job, as long as it pays.";

        private const string BangStory =
                        "Joe never asked questions when he drove the trucks for the petrol company. Once he drove a gas tanker which wasn't properly secured. The truck exploded, and Joe ended up taking the fall.";

        private const string BullseyeStory =
                                "A reckless driver, Vanessa has been the designated driver in several illegal operations. After only being paid small amounts, she decided to go independent.";

        private const string BumperStory =
                        "Harry is an electronics engineer, specializing in security. But he is always buried in his own crazy inventions in his garage. One of his latest projects is an automated lockpick.";

        private const string FingersStory =
                        "Selling safes all his life, Frankie made a good living. But not good enough. He was caught with the fingers in the till once too many, and lost his job - and gained an unfortunate nickname.";

        private const string QueenieStory =
                        "A taxi driver by day, and a bookie by night - 'Queenie' is famous for her sharp wit. Her closest friends know better than to bet against her.";

        private const string ScottStory =
                        "Used to taking chances and getting away with it, Geoffrey has been taking bigger and bigger risks. Last time, when he was caught by the cops, he was let out on a technicality.";

        private const string SpotStory =
                        "An immigrant from Hong Kong, Faye never had it easy. Her parents wanted her to do good at school, but she always ran away to hang with the gangs in the street.";

        /// <summary>
        /// This is a verbatim string, but it holds no quotes, backslashes or line breaks, so its
        /// value is the same as a regular string literal.
        /// </summary>
        private const string SuzyStory =
            @"Being able to jury-rig and repair almost anything, Suzy was an important employee of the local locksmith. Then the company went bankrupt, and Suzy had to look for employment elsewhere.";

        private const string WizStory =
            "The girl only known as 'Wiz' is an eager eco terrorist and affiliated with several anarchist groups. She is a self taught wizard with electronics and locks, always looking for a new challenge.";


        /// <summary>
        /// Bonus is a single number per background, and Points lists skill grants that add up to 25
        /// or 30. For example, Shady gives 1000 plus 10 each to Locksmith, Drive and Thug, 30 in
        /// total, while Engineer gives 1200 plus 15 Electronics and 10 Locksmith, 25 in total. The
        /// two 1200 entries (Engineer and Gambler) are exactly the ones granting 25 points, and the
        /// 1000 entries grant 30. Reading a background with no entry through the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<BackgroundType, (int Bonus, (Skill Skill, int Bonus)[] Points)> BackgroundData =
            new()
            {
                {
                    BackgroundType.Craftsman,
                    (1000, new[] { (Skill.Safecracker, 15), (Skill.Locksmith, 15) })
                },
                {
                    BackgroundType.Engineer,
                    (1200, new[] { (Skill.Electronics, 15), (Skill.Locksmith, 10) })
                },
                {
                    BackgroundType.Gambler,
                    (1200, new[] { (Skill.Luck, 15), (Skill.Drive, 10) })
                },
                {
                    BackgroundType.Shady,
                    (1000, new[] { (Skill.Locksmith, 10), (Skill.Drive, 10), (Skill.Thug, 10) })
                },
                {
                    BackgroundType.Truckdriver,
                    (1000, new[] { (Skill.Drive, 15), (Skill.Lookout, 15) })
                }
            };

        /// <summary>
        /// The key is a (background, gender) tuple, so lookups need both parts. A Gender value
        /// other than Male or Female, or an unlisted background, has no entry and throws on the
        /// indexer. Portrait and Photo are separate image resources held for each character.
        /// </summary>
        public static Dictionary<(BackgroundType, Gender), (string Name, string Background, Image Portrait, Image Photo
            )> NameAndBackgrounds =
            new()
            {
                {
                    (BackgroundType.Craftsman, Gender.Male),
                    ("Frankie 'Fingers' Fraser", FingersStory, Resources.craftsman_male_200x300,
                    Resources.craftsman_male_208x294)
                },
                {
                    (BackgroundType.Craftsman, Gender.Female),
                    ("'Monkey Wrench' Suzy", SuzyStory, Resources.craftsman_female_200x300,
                    Resources.craftsman_female_208x294)
                },
                {
                    (BackgroundType.Engineer, Gender.Male),
                    ("Harry 'Bumper' Reid", BumperStory, Resources.engineer_male_200x300,
                    Resources.engineer_male_208x294)
                },
                {
                    (BackgroundType.Engineer, Gender.Female),
                    ("'Wiz'", WizStory, Resources.engineer_female_200x300, Resources.engineer_female_208x294)
                },
                {
                    (BackgroundType.Gambler, Gender.Male),
                    ("Geoffrey 'Scott Free' Marks", ScottStory, Resources.gambler_male_200x300,
                    Resources.gambler_male_208x294)
                },
                {
                    (BackgroundType.Gambler, Gender.Female),
                    ("Stephanie 'Queenie' McBride", QueenieStory, Resources.gambler_female_200x300,
                    Resources.gambler_female_208x294)
                },
                {
                    (BackgroundType.Shady, Gender.Male),
                    ("Frank 'The Mad Axeman' Mitchell", AxemanStory, Resources.shady_male_200x300,
                    Resources.shady_male_208x294)
                },
                {
                    (BackgroundType.Shady, Gender.Female),
                    ("Faye 'Spot' Comer", SpotStory, Resources.shady_female_200x300,
                    Resources.shady_female_208x294)
                },
                {
                    (BackgroundType.Truckdriver, Gender.Male),
                    ("Joe 'Bang' Lester", BangStory, Resources.truckdriver_male_200x300,
                    Resources.truckdriver_male_208x294)
                },
                {
                    (BackgroundType.Truckdriver, Gender.Female),
                    ("Vanessa 'Bullseye' Hobbs", BullseyeStory, Resources.truckdriver_female_200x300,
                    Resources.truckdriver_female_208x294)
                }
            };
    }
}
