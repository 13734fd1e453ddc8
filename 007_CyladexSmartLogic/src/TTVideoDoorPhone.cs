/*
 * Holds the settings of one video door phone: call ID, stream URL, addressing numbers, and DTMF
 * codes for door, talk and stop. Units with video also carry a login and a codec. HasDoorFunction
 * reports whether a door action is configured, either through DTMF or through a function and load
 * pair. Equals lets a phone be matched directly against a call ID string.
 */
using System;

namespace Cyladex.SmartLogic
{
    public class TTVideoDoorPhone
    {
        private string mCallID;
		public string mUrl;
        public string mName;
		public string mDTMFDoorCode;
		public string mDTMFTalkCode;
		public string mDTMFStopCode;
        public string mUsername;
        public string mPasswoord;
		public int mCen;
		public int mFnc;
		public int mLd;
        public int mVideocodec;

		public bool mHasVideo;

		/// <summary>
		/// "-1" is stored as null, meaning no call ID; a null argument throws, because Equals is
		/// called on it.
		/// </summary>
		public String CallID
	    {
	        get { return mCallID; }
	        set {
	            if (value.Equals("-1"))
	            {
	                mCallID = null;
	                return;
	            }
	            mCallID = value;
	        }
	    }

		public TTVideoDoorPhone(string callid, string url, int cen, int fnc, int ld, string name, string dtmfDoor, string dtmfTalk, string dtmfStop)
		{
			this.CallID = callid;
			this.mUrl = url;
			this.mCen = cen;
			this.mFnc = fnc;
			this.mLd = ld;
			this.mName = name;
			this.mDTMFDoorCode = dtmfDoor;
			this.mDTMFTalkCode = dtmfTalk;
			this.mDTMFStopCode = dtmfStop;

			this.mHasVideo = false;
		}

        /// <summary>
        /// Also stores the login and codec and sets mHasVideo, which the shorter constructor leaves
        /// false.
        /// </summary>
        public TTVideoDoorPhone(string callid, string url, int cen, int fnc, int ld, string name, string dtmfDoor, string dtmfTalk, string dtmfStop, string username, string passwoord, int videocodec)
		{
			this.CallID = callid;
			this.mUrl = url;
			this.mCen = cen;
			this.mFnc = fnc;
			this.mLd = ld;
			this.mName = name;
			this.mDTMFDoorCode = dtmfDoor;
			this.mDTMFTalkCode = dtmfTalk;
			this.mDTMFStopCode = dtmfStop;

            this.mUsername = username;
            this.mPasswoord = passwoord;
            this.mVideocodec = videocodec;

			this.mHasVideo = true;
		}

		/// <summary>
		/// True when a DTMF door code is set, or when mFnc and mLd are both positive.
		/// </summary>
		public bool HasDoorFunction()
		{
			if (mDTMFDoorCode != "")
			{
				return true;
			}
			if (mFnc > 0 && mLd > 0)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Compares against a string by call ID when one is set; otherwise falls back to reference
		/// equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is string && mCallID != null) {
                return mCallID.Equals(obj);
            }
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
