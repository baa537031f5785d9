/*
 * Holds the game's fixed text, lookup tables and portrait images as static members of two static
 * classes: one for display strings and one for the characters in NpcCharacter. The tables are
 * keyed by the Skill, Level and NpcCharacter enums, and several share key shapes. A character's
 * entry in NpcStats yields a Level that indexes NpcSkillValues and a (Skill, Level) pair that
 * indexes ItemDescriptions. Static initializers fill every field, so the image tables read their
 * resources the first time NpcConstants is touched. Reading a table with a key it lacks throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.ResLib.Constants
{
    /// <summary>
    /// Gathers the story paragraphs, the end-of-job texts and the per-skill item, description and
    /// short-label tables, plus the display-text extension for ActionStatus.
    /// </summary>
    public static class StringConstants
    {

        /// <summary>
        /// An extension on a nullable status, callable as status.AsString(). A null status stands
        /// for the locked state, since ActionStatus has no Locked member.
        /// </summary>
        public static string AsString(this ActionStatus? actionStatus)
        {
            switch (actionStatus)
            {
                // The text differs from the enum name here: Broken shows as Smashed.
                case ActionStatus.Broken:
                    return "Smashed";
                case ActionStatus.Unlocked:
                    return "Unlocked";
                case ActionStatus.Disarmed:
                    return "Disarmed";
                // Null is the only way to get Locked, so a caller that has not acted yet must pass
                // null rather than a default value; default(ActionStatus) is Broken, which would
                // read Smashed.
                case null:
                    return "Locked";

                // Reached only by a value cast from an integer outside 0 to 2, which throws
                // instead of returning text.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// The four BackgroundStory texts read as consecutive paragraphs numbered 1 through 4, and
        /// each begins with five spaces of indent held in the string itself.
        /// </summary>
        public static string BackgroundStory1 = "     You have just arrived in your home city again," +
                                                " for the first time in ten years. As you enter the house of your father," +
                                                " you see him beaten up and whimpering in a dark corner of the living room.";
        public static string BackgroundStory2 = "     After he manages to collect himself, you learn that he has been taking a few chances too many -" +
                                                " and he now owes Mr. Donatello the sum of one million dollars. If he does not pay his debts within the next month," +
                                                " they will give him cement shoes and let him sleep with the fishes!";
        public static string BackgroundStory3 = "     He is frantic, and tells you to leave the city immediately and save yourself. For a second" +
                                                " you consider your options, and then tries to comfort him - telling him that it will be all right.";
        public static string BackgroundStory4 = "     You have a plan! You know some guys, and perhaps with your wits and their skills you" +
                                                " will be able to steal that million within the month... it could be done... it's time to get cracking!";

        /// <summary>
        /// The JobDone texts are built from literal pieces joined with +. The spaces between
        /// sentences sit at the ends or starts of the pieces, so a piece that is edited or split
        /// needs its space kept or the words run together.
        /// </summary>
        public static string JobDoneSuccess = "You gather the loot in a bag." +
                                              " Then you travel to a well known fence, where you can sell it all." +
                                              " After a bit of haggling, you receive just enough money to buy the blueprint of" +
                                              " your next target - and perhaps even hire som professional help.";
        public static string JobDoneNotEnough = "You gather the loot in a bag. It seems a bit light, to be honest... You travel to a well known fence."+
                                                " Even after haggling, begging and threatening - it doesn't amount to enough money. "+
                                                "You need much more to buy the blueprint of the next target... all hope is lost.";
        public static string JobDoneCaughtByCamera = "Finally back at the secret meeting place, you rejoice - believing you got away with it!" +
                                " You drizzle the loot all over the table and bring forth the good booze. Drinking away the night, you wake up the next " +
                                "morning by the sound of someone knocking on the door. The cops barge in and arrest you! It seems you were seen by the " +
                                "camera while robbing the building, and the police recognized your face! All is lost.";
        public static string JobDoneCaught = "The cops were there when you came out of the building. There was no getting away from them... After a chase " +
                                "and a struggle, you are finally caught! Sitting on the curb, you realise that you have not only let yourself down, but you've" +
                                " also sealed your father's fate.";
        /// <summary>
        /// The longest text, assembled from twelve pieces. The single quotes inside it sit in a
        /// double-quoted literal and need no escaping.
        /// </summary>
        public static string JobDoneFinished = "You finally got the money to pay your father debts." +
                                               "After 4 weeks robbing Bonanza, Bruni, Pandora and the American bank. " +
                                               "You count up the money and visit your father. 'I got it' you scream " +
                                               "when you entered your fathers house. Nobody answered. " +
                                               "You search the house but he has disappeared. The only thing you find is a letter from Mr Donatello saying where you can find him. " +
                                               "You rushed outside and into a taxi showing the address from the letter. " +
                                               "Two bodyguards guards the entrance to Mr Donatello casino. " +
                                               "They search you and follow you inside, down to basement, open a door to his office. " +
                                               "Your dad is there. On his knees. Beaten up so much you can't reckonize is face. " +
                                               "'So this is the son he talked about?' Mr Donatello say. 'Yes, and I have the money my father owes'. " +
                                               "You give him the  bag with money. After a while after counting the money they let you father free. " +
                                               "' Thats the first deposit Mr Donatello say leaving his office.... ";

        /// <summary>
        /// Names the item for each (Skill, Level) pair, four levels for each of the seven skills
        /// listed, 28 entries in all. For example, (Safecracker, Lvl2) gives Stethoscope. Reading a
        /// pair that is not listed with the indexer throws, and TryGetValue avoids that.
        /// </summary>
        public static Dictionary<(Skill,Level),string> ItemDescriptions = new Dictionary<(Skill, Level), string>
        {
            {(Skill.Drive,Level.Lvl1),"Gloves"},
            {(Skill.Drive,Level.Lvl2),"Sunglasses"},
            {(Skill.Drive,Level.Lvl3),"Driver's shoes"},
            {(Skill.Drive,Level.Lvl4),"City map"},
            {(Skill.Electronics,Level.Lvl1),"Screwdriver"},
            {(Skill.Electronics,Level.Lvl2),"Pliers"},
            {(Skill.Electronics,Level.Lvl3),"Technical manual"},
            {(Skill.Electronics,Level.Lvl4),"Voltage meter"},
            {(Skill.Locksmith,Level.Lvl1),"Beginner's lockpicks"},
            {(Skill.Locksmith,Level.Lvl2),"Complete lockpicks"},
            {(Skill.Locksmith,Level.Lvl3),"Bump hammer"},
            {(Skill.Locksmith,Level.Lvl4),"Pick gun"},
            {(Skill.Lookout,Level.Lvl1),"Timer"},
            {(Skill.Lookout,Level.Lvl2),"Flashlight"},
            {(Skill.Lookout,Level.Lvl3),"Walkie Talkie"},
            {(Skill.Lookout,Level.Lvl4),"Disguise"},
            {(Skill.Luck,Level.Lvl1),"Fake coin"},
            {(Skill.Luck,Level.Lvl2),"Rabbit's foot"},
            {(Skill.Luck,Level.Lvl3),"Horse shoe"},
            {(Skill.Luck,Level.Lvl4),"Lucky clover"},
            {(Skill.Safecracker,Level.Lvl1),"Sketches and notes"},
            {(Skill.Safecracker,Level.Lvl2),"Stethoscope"},
            {(Skill.Safecracker,Level.Lvl3),"Drill"},
            {(Skill.Safecracker,Level.Lvl4),"Cutting Torch"},
            {(Skill.Thug,Level.Lvl1),"Leather jacket"},
            {(Skill.Thug,Level.Lvl2),"Knuckle duster"},
            {(Skill.Thug,Level.Lvl3),"Baseball bat"},
            {(Skill.Thug,Level.Lvl4),"Crowbar"},

        };
        /// <summary>
        /// Longer help text for the same seven skills, one entry per skill.
        /// </summary>
        public static Dictionary<Skill, string> SkillDescriptions = new Dictionary<Skill, string>
        {
            {Skill.Drive,"When the timer is in red (critical) and the police are nearby, you"+
                         " need a good driver to escape the pursuit."},
            {Skill.Luck,"A lucky person tends to find more valuable loot than others. Always" +
                        " useful in a robbery."},
            {Skill.Locksmith,"There are many locks to pick, and a well trained locksmith is" +
                             " always in need. The better the skill, the faster you pick the lock."},
            {Skill.Safecracker,"Often the most valuable items are locked in a safe." +
                               " The better the skill, the more likely you are able to open the safe."},
            {Skill.Electronics,"Sometimes doors or valuables are protected by an alarm." +
                               " Find the connected alarm cabinet and disable the alarm with electronics."},
            {Skill.Lookout,"By having a good lookout, you know the timing of the police cars. " +
                           "This will gain you precious minutes extra."},
            {Skill.Thug,"When a lock is too finicky to pick, a good smashing is almost as good." +
                        " The better the skill, the faster you break stuff open."}
        };

        /// <summary>
        /// Short text per skill, keyed like SkillDescriptions. Each value is used exactly as
        /// written, including a trailing period where one is present.
        /// </summary>
        public static Dictionary<Skill, string> Skillabr = new Dictionary<Skill, string>
        {
            {Skill.Drive, "Driv."},
            {Skill.Luck, "Luck."},
            {Skill.Locksmith, "Lock."},
            {Skill.Safecracker, "Safe."},
            {Skill.Electronics, "Elec"},
            {Skill.Lookout, "Look"},
            {Skill.Thug, "Thug"},
        };

    }
    /// <summary>
    /// Per-character tables, each keyed by the same eight NpcCharacter members. Adding a character
    /// means adding an entry to every table, or lookups for it throw.
    /// </summary>
    public static class NpcConstants
    {
        /// <summary>
        /// Each value is (display name, description). The description's two lines are joined with
        /// Environment.NewLine, so the break matches the running platform, for example \r\n on
        /// Windows.
        /// </summary>
        public static Dictionary<NpcCharacter, ValueTuple<string, string>> NpcNames = new Dictionary<NpcCharacter, (string, string)>
        {
            {NpcCharacter.Baldrick, ("Baldrick",
                "He loves vehicles." + Environment.NewLine +
                " Won the higschool muppet show at the age of 9.")},
            {NpcCharacter.CrazySue, ("Crazy Sue",
                        "A broken pokergambler after he has been set" + Environment.NewLine +
                        " up by others.No one can't believe his luck though.")},
            {NpcCharacter.SnitchDiamond, ("Snitch Diamond",
                        "Petty criminal." + Environment.NewLine +
                        "Hangs out in the local pub")},
            {NpcCharacter.TommyTools,("Tommy Tools",
                        "Works for the High Tech alarms shop." + Environment.NewLine +
                        "He is underpaid.")},
            {NpcCharacter.HammerheadHarry,("Hammerhead Harry",
                        "Retired veteran. Served as doctor in WW2" + Environment.NewLine +
                        "No criminal record.")},
            {NpcCharacter.LuckyLewis,("Lucky Lewis",
                        "Just fired from a Safe shop." + Environment.NewLine +
                        "She need a job.")},
            {NpcCharacter.AceMalone,("Ace Malone",
                        "Just fired from a Safe shop." + Environment.NewLine +
                        "She need a job.")},
            {NpcCharacter.NickiRazor,("Nicki Razor",
                        "Just fired from a Safe shop." + Environment.NewLine +
                        "She need a job.") },
        };
        /// <summary>
        /// Two integers per level. Both values rise with the level, and the first is always 20
        /// above the second: Lvl1 gives (30, 10) and Lvl4 gives (80, 60).
        /// </summary>
        public static Dictionary<Level, (int,int)> NpcSkillValues = new Dictionary<Level, (int,int)>
        {
            {Level.Lvl1, (30,10) },
            {Level.Lvl2, (50,30) },
            {Level.Lvl3, (65,45) },
            {Level.Lvl4, (80,60) },
        };
        /// <summary>
        /// Each value is (level, first skill, second skill, (skill, level)). The level indexes
        /// NpcSkillValues and the inner pair indexes ItemDescriptions: for Baldrick, Lvl1 gives
        /// (30, 10) and (Lookout, Lvl4) gives Disguise. In every entry the inner skill is one of
        /// the two listed skills. Its level can differ from the character's level, as Baldrick's
        /// Lvl4 item against his Lvl1 shows.
        /// </summary>
        public static Dictionary<NpcCharacter, (Level,Skill,Skill,(Skill,Level))> NpcStats = new Dictionary<NpcCharacter, (Level, Skill, Skill, (Skill, Level))>
        {
            {NpcCharacter.Baldrick,(Level.Lvl1,Skill.Locksmith,Skill.Lookout,(Skill.Lookout,Level.Lvl4))},
            {NpcCharacter.CrazySue,(Level.Lvl1,Skill.Thug,Skill.Drive,(Skill.Thug,Level.Lvl1))},
            {NpcCharacter.SnitchDiamond,(Level.Lvl2,Skill.Lookout,Skill.Locksmith,(Skill.Lookout,Level.Lvl3))},
            {NpcCharacter.TommyTools,(Level.Lvl2,Skill.Electronics,Skill.Safecracker,(Skill.Electronics,Level.Lvl2))},
            {NpcCharacter.HammerheadHarry,(Level.Lvl3,Skill.Safecracker,Skill.Thug,(Skill.Safecracker,Level.Lvl3))},
            {NpcCharacter.LuckyLewis,(Level.Lvl3,Skill.Luck,Skill.Electronics,(Skill.Luck,Level.Lvl3))},
            {NpcCharacter.AceMalone,(Level.Lvl4,Skill.Drive,Skill.Luck,(Skill.Drive,Level.Lvl4))},
            {NpcCharacter.NickiRazor,(Level.Lvl4,Skill.Locksmith,Skill.Thug,(Skill.Thug,Level.Lvl4))},
        };
        /// <summary>
        /// Two portrait tables cover the same eight characters, and each pulls a different image
        /// per character from Resources. The images are read when NpcConstants is first
        /// initialized. Every read returns the same Image object, so a caller that disposes one
        /// breaks later reads of that entry.
        /// </summary>
        public static Dictionary<NpcCharacter, Image> NpcFullPortraits = new Dictionary<NpcCharacter, Image>
        {
            {NpcCharacter.Baldrick,Resources.baldrick_200x300},
            {NpcCharacter.CrazySue,Resources.crazy_sue_200x300},
            {NpcCharacter.SnitchDiamond,Resources.snitch_diamond_200x300},
            {NpcCharacter.TommyTools,Resources.tommy_tools_200x300},
            {NpcCharacter.HammerheadHarry,Resources.hammerhead_harry_200x300},
            {NpcCharacter.LuckyLewis,Resources.lucky_lewis_200x300},
            {NpcCharacter.AceMalone,Resources.ace_malone_200x300},
            {NpcCharacter.NickiRazor,Resources.nicki_razor_200x300},
        };
        /// <summary>
        /// Same keys as NpcFullPortraits, but a separate set of resource images.
        /// </summary>
        public static Dictionary<NpcCharacter, Image> NpcSnapshotPortraits = new Dictionary<NpcCharacter, Image>
        {
            {NpcCharacter.Baldrick,Resources.baldrick_208x294},
            {NpcCharacter.CrazySue,Resources.crazy_sue_208x294},
            {NpcCharacter.SnitchDiamond,Resources.snitch_diamond_208x294},
            {NpcCharacter.TommyTools,Resources.tommy_tools_208x294},
            {NpcCharacter.HammerheadHarry,Resources.hammerhead_harry_208x294},
            {NpcCharacter.LuckyLewis,Resources.lucky_lewis_208x294},
            {NpcCharacter.AceMalone,Resources.ace_malone_208x294},
            {NpcCharacter.NickiRazor,Resources.nicki_razor_208x294},
        };

    }
}
