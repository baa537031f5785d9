/*
 * Holds the saved state of a job in progress: its crew, current building, chosen info pages,
 * action log and an optional delayed alarm time. Alarm display state sits in a separate
 * graphics-status object. Both constructors only set defaults: an empty crew, and a green alarm
 * colour with an inactive siren image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities
{
    [Serializable]
	public class ActiveJob
	{ 
		public ActiveJob()
		{
			Crew = new List<Person>();
			GraphicsStatus = new ActiveJobGraphicsStatus();
		}

		public string ActionLog { get; set; }
		public InfoPage ActiveInfoPage { get; set; }
		public List<Person> Crew { get; set; }
		public Building CurrentBuilding { get; set; }
		public TimeSpan? DelayedAlarm { get; set; }
		public ActiveJobGraphicsStatus GraphicsStatus { get; set; }
		public bool SeenByCamera { get; set; }
		public FolderInfoPage SelectedInfoPage { get; set; }

		/// <summary>
		/// Left out of binary serialization, so after a saved job is loaded this field is null
		/// until it is assigned again.
		/// </summary>
		[NonSerialized]
		public Image CurrentSketch;
	}

    [Serializable]
    public class ActiveJobGraphicsStatus
    {
        public ActiveJobGraphicsStatus()
        {
            this.AlarmColor = Color.Green;
            this.PoliceLevel = 186;
            this.SirenImage = ResLib.Properties.Resources.police_inactive35x31;
        }

        public Color AlarmColor { get; set; }
        public int PoliceLevel { get; set; }
        public Image SirenImage { get; set; }
    }
}
