/*
 * A container that links to a floor portal both by object and by ID. Its secret info always reads
 * as a hidden elevator.
 */
using System;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Elevator : Container
    {
        public FloorPortal FloorPortal { get; set; }
        public Guid FloorPortalID { get; set; }
        public override String GetSecretInfo()
        {
            return "Hidden Elevator";
        }
    }
}
