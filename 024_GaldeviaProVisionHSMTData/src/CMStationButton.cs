/*
 * Holds one station button: a key type and feature id fixed when it is created, plus a feature
 * name, key number and "used" flag that callers can change afterwards.
 */
using System;

namespace Galdevia.ProVision.HSMT.Data
{
    public class CMStationButton
    {
        private Char keyType;
        private int fid;
        private String feature;
        private bool isUsed;
        private String keyNum;

        public Char KeyType
        {
            get { return keyType; }
        }
        public int Fid
        {
            get { return fid; }
        }
        public String Feature
        {
            get { return feature; }
            set { feature = value; }
        }
        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }
        public String KeyNum
        {
            get { return keyNum; }
            set { keyNum = value; }
        }
        /// <summary>
        /// Key type and fid have no setters, so they can be set only here; every new button starts
        /// with IsUsed false until a caller marks it.
        /// </summary>
        public CMStationButton(Char type, String feature, int fid, String keyNum)
        {
            keyType = type;
            this.Feature = feature;
            this.fid = fid;
            this.IsUsed = false;
            this.keyNum = keyNum;
        }

    }// of class CMStationButton

} //End of namespace Galdevia.ProVision.HSMT.Data
