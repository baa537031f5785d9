/*
 * Holds the state of a safe: images loaded from the resource library, a float dial setting, an
 * open flag and a list of result strings. The constructor sets both dial values to zero and leaves
 * the safe closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.Entities
{
    [Serializable]
    public class ActiveSafe
    {
        public ActiveSafe()
        {
            this._bkgImage = Resources.Safe_Franz_Orginal2;
            this._Image = Resources.Safe_dreie;
            this._CloseHandler = Resources.Safe_doorHor;
            this._ResetButtonImage = Resources.ResetButton;
            this.SafeSetting = 0f;
            this._iSettings = 0f;
            this._TmpImage = null;
            this.bOpen = false;
        }

        public Image _bkgImage;
        public Image _CloseHandler;
        public Image _Image;
        public Image _ResetButtonImage;
        public Image _TmpImage;
        public List<String> SafeResult;

        public float _iSettings { get; set; }
        public bool bOpen { get; set; }
        public float SafeSetting { get; set; }

        public void BuildSafeResult(string[] result)
        {
            // The list starts null and is created on the first call. Later calls append to it
            // rather than replace it, so repeated calls build up entries.
            if (this.SafeResult == null)
                this.SafeResult = new List<string>();

            foreach (string str in result)
            {
                this.SafeResult.Add(str);
            }
        }
    }
}
