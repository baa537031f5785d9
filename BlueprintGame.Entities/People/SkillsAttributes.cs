/*
 * A plain record of a name, a description and an integer value, all settable.
 */
using System.Collections.Concurrent;


using BlueprintGame.Entities.Buildings;

namespace BlueprintGame.Entities.People
{
    public class SkillsAttributes
    {
        public int iValue { get; set; }
        public string sDescription { get; set; }
        public string sName { get; set; }
    }
}
