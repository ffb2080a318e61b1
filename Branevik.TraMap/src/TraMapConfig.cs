/*
 * Exposes the application's stored settings as typed properties that read and write
 * Settings.Default directly, so all instances share the same values. Changes stay in memory until
 * WriteData saves them. MapQuality is held within 0 to 2 and JpegCompression within 0 to 100 on
 * both read and write. A read that finds an out-of-range stored value corrects that stored value
 * as a side effect. UsingLicenseFile lives only in this instance and is never saved; ServiceUrl,
 * MaxLabels and TimeOut are read-only here.
 */
using System;

using System.Drawing;

using Branevik.TraMap.Properties;

// Note: this class is not thread safe

namespace Branevik.TraMap
{
    public class TraMapConfig
    {
        /// <summary>
        /// The only setting not backed by Settings.Default, so it is lost with the instance and
        /// WriteData never saves it.
        /// </summary>
        private bool usingLicenseFile;

        public bool UsingLicenseFile
        {
            get { return usingLicenseFile; }
            set { usingLicenseFile = value; }
        }

        public string UserId
        {
            get { return Settings.Default.UserId; }
            set { Settings.Default.UserId = value; }
        }

        public string Password
        {
            get { return Settings.Default.Password; }
            set { Settings.Default.Password = value; }
        }

        public int MapQuality
        {
            get
            {
                // Reading repairs the stored value in place, so a stored 5 becomes 2. The repair
                // is persisted only if WriteData runs later.
                if ( Settings.Default.MapQuality < 0 )
                {
                    Settings.Default.MapQuality = 0 ;
                }
                else if ( Settings.Default.MapQuality > 2 )
                {
                    Settings.Default.MapQuality = 2 ;
                }

                return Settings.Default.MapQuality;
            }
            set
            {
                // Values at or beyond a bound take the early returns, so only 1 reaches the plain
                // assignment. For example, setting 7 stores 2 and setting -1 stores 0.
                if ( value <= 0 )
                {
                    Settings.Default.MapQuality = 0 ;
                    return ;
                }

                if ( value >= 2 )
                {
                    Settings.Default.MapQuality = 2 ;
                    return ;
                }

                Settings.Default.MapQuality = value;
            }
        }

        public int JpegCompression
        {
            get
            {
                // Same in-place repair as MapQuality, with bounds 0 and 100, so a stored 150 reads
                // as 100.
                if ( Settings.Default.JpegCompression < 0 )
                {
                    Settings.Default.JpegCompression = 0 ;
                }
                else if ( Settings.Default.JpegCompression > 100 )
                {
                    Settings.Default.JpegCompression = 100 ;
                }

                return Settings.Default.JpegCompression;
            }
            set
            {
                // Here the tests exclude the bounds themselves, unlike MapQuality, but the stored
                // result is the same: 0 to 100 pass through, -5 stores 0 and 150 stores 100.
                if ( value < 0 )
                {
                    Settings.Default.JpegCompression = 0;
                    return;
                }

                if ( value > 100 )
                {
                    Settings.Default.JpegCompression = 100 ;
                    return;
                }

                Settings.Default.JpegCompression = value;
            }
        }

        public bool SavePassword
        {
            get 
            {
                return Settings.Default.SavePassword;
            }
            set
            {
                Settings.Default.SavePassword = value ;
            }
        }

        /// <summary>
        /// This and the next two properties have no setter, so the URL, label limit and time-out
        /// can be changed only in the stored settings, not through this class.
        /// </summary>
        public string ServiceUrl
        {
            get { return Settings.Default.ServiceUrl; }
        }

        public int MaxLabels
        {
            get { return Settings.Default.MaxLabels; }
        }

        public bool PostCommunityName
        {
            get { return Settings.Default.PostCommunityName; }
            set { Settings.Default.PostCommunityName = value; }
        }

        public bool PostCommunity
        {
            get { return Settings.Default.PostCommunity; }
            set { Settings.Default.PostCommunity = value; }
        }

        public bool PostCensusTract
        {
            get { return Settings.Default.PostCensusTract; }
            set { Settings.Default.PostCensusTract = value; }
        }

        public bool PostZone
        {
            get { return Settings.Default.PostZone; }
            set { Settings.Default.PostZone = value; }
        }

        public bool PostSfha
        {
            get { return Settings.Default.PostSfha; }
            set { Settings.Default.PostSfha = value; }
        }

        public bool PostMapNumber
        {
            get { return Settings.Default.PostMapNumber; }
            set { Settings.Default.PostMapNumber = value; }
        }

        public bool PostPanelNumber
        {
            get { return Settings.Default.PostPanelNumber; }
            set { Settings.Default.PostPanelNumber = value; }
        }

        public bool PostPanelDate
        {
            get { return Settings.Default.PostPanelDate; }
            set { Settings.Default.PostPanelDate = value; }
        }

        public bool PostZip
        {
            get { return Settings.Default.PostZip; }
            set { Settings.Default.PostZip = value; }
        }

        public bool PostFloodMap
        {
            get
            {
                return Settings.Default.PostFloodMap;
            }
            set
            {
                Settings.Default.PostFloodMap = value;
            }
        }


        public bool PostCoordinates
        {
            get { return Settings.Default.PostCoordinates; }
            set { Settings.Default.PostCoordinates = value; }
        }

        public bool LabelGetsAddrFromTra
        {
            get { return Settings.Default.LabelGetsAddrFromTra; }
            set { Settings.Default.LabelGetsAddrFromTra = value; }
        }

        public Size WindowSize
        {
            get
            {
                return Settings.Default.WindowSize;
            }
            set
            {
                Settings.Default.WindowSize = value;
            }
        }

        public int TimeOut
        {
            get { return Settings.Default.TimeOut; }
        }

        /// <summary>
        /// Saves all of Settings.Default, not only the values changed through this instance.
        /// </summary>
        public void WriteData()
        {
            // Don't store the password if SavePassword is false,
            // even if a cached password is available
            if ( SavePassword == false )
            {
                // The password is cleared only for the save and then restored, so the running
                // program keeps using it while the stored copy is empty. The order of clear, save
                // and restore must stay as it is.
                string cachedPassword = this.Password ;

                this.Password = string.Empty ;

                Settings.Default.Save();

                this.Password = cachedPassword;

                return;
            }

            Settings.Default.Save();
        }

        public override string ToString()
        {
            // Index 0 is the line break and settings start at {1}, so the array and the format
            // string must change together. Reading JpegCompression and MapQuality here can also
            // repair their stored values. UsingLicenseFile, LabelGetsAddrFromTra, WindowSize and
            // TimeOut are not listed.
            object[] values =
            {
                Environment.NewLine,
                this.UserId,
                this.Password,
                this.JpegCompression,
                this.MapQuality,
                this.SavePassword,
                this.ServiceUrl,
                this.MaxLabels,
                this.PostCensusTract,
                this.PostCommunity,
                this.PostCommunityName,
                this.PostCoordinates,
                this.PostFloodMap,
                this.PostPanelDate,
                this.PostPanelNumber,
                this.PostMapNumber,
                this.PostSfha,
                this.PostZip,
                this.PostZone
            };

            string output =
            String.Format(
                "UserId:               {1}{0}" +
                "Password:             {2}{0}" +
                "JPEG Compression:     {3}{0}" +
                "MapQuality:           {4}{0}" +
                "SavePassword:         {5}{0}" +
                "ServiceURL:           {6}{0}" +
                "MaxLabels:            {7}{0}" +
                "Post Census Tract:    {8}{0}" +
                "Post Community:       {9}{0}" +
                "Post Community Name:  {10}{0}" +
                "Post Coordinates:     {11}{0}" +
                "Post Flood Map:       {12}{0}" +
                "Post Panel Date:      {13}{0}" +
                "Post Panel Number:    {14}{0}" +
                "Post Map Number:      {15}{0}" +
                "Post SFHA:            {16}{0}" +
                "Post Zip:             {17}{0}" +
                "Post Zone:            {18}{0}", values);

            return output;
        }
    }
}
