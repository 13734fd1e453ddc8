/*
 * Builds a GuiTable from the encrypted configuration.gui in the working directory. The constructor
 * reads, decrypts and parses the file, so those failures come from construction. Read then creates
 * the overview page at index 0. For each enabled central unit it loads that unit's own output.gui,
 * appends its first page and puts a ConnectionItem on the overview page targeting it. Any
 * exception inside Read yields null instead of a partial table.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml;
using be.cyladex.nbtbase.classes;
using Cyladex.SmartLogic;

namespace SmartLogic
{
    public class CTXmlReader
    {
        public const string WIDTHPROPERTY = "Width";
        public const string HEIGHTPROPERTY = "Height";
        public const string CENTRALESPROPERTY = "Centrales";
        public const string FILEPROPERTY = "File";
        public const string ALARMSPROPERTY= "Alarms";
        public const string FULLSCREENPROPERTY = "FullScreen";
        public const string AUDIOFEEDBACKPROPERTY = "AuditiveFeedback";
        public const string ALARMSEDITBALEPROPERTY = "AlarmsEditable";
        public const string OVERVIEWNAMEPROPERTY = "OverviewName";
        public const string OVERVIEWIMAGEPROPERTY = "OverviewImage";
        public const string ADDED_TO_OVERVIEW_PAGE_PROPERTY = "AddedToOverviewPage";
        public const string NAMEPROPERTY = "Name";
        public const string URLPROPERTY = "Url";
        public const string XPOSITIONPROPERTY = "XPosition";
        public const string YPOSITIONPROPERTY = "YPosition";
        public const string TEXTPROPERTY = "Text";
        public const string TEXTLOCATIONPROPERTY = "TextLocation";
        public const string TEXTENABLEDPROPERTY = "TextEnabled";
        private XmlDocument doc;

        /// <summary>
        /// Captured once when the class is first used, with a trailing backslash. Later changes to
        /// the current directory are not seen.
        /// </summary>
        private static string mFolder = Environment.CurrentDirectory + "\\";

        public CTXmlReader()
        {
            string encrypted = System.IO.File.ReadAllText(mFolder + "configuration.gui");
            byte[] ms = Encryption.DecryptData(encrypted);
            doc = new XmlDocument();
            doc.Load(new MemoryStream(ms));
        }
        public GuiTable Read()
        {
            try
            {
                GuiTable table = new GuiTable(false);
                // Settings come from the first child node; any attribute missing there falls back
                // to the default given.
                XmlNode node = doc.FirstChild;
                
                //Add the settings
                table.mHoogte = int.Parse(ReadAttributeFromXmlNode(node, HEIGHTPROPERTY, "1080"));
                table.mBreedte = int.Parse(ReadAttributeFromXmlNode(node, WIDTHPROPERTY, "1920"));
                table.mFullscreen = bool.Parse(ReadAttributeFromXmlNode(node, FULLSCREENPROPERTY, true.ToString()));
                table.mAudioFB = bool.Parse(ReadAttributeFromXmlNode(node, AUDIOFEEDBACKPROPERTY, true.ToString()));
                table.mAlamrEditable = bool.Parse(ReadAttributeFromXmlNode(node, ALARMSEDITBALEPROPERTY, false.ToString()));
                string OverviewName = ReadAttributeFromXmlNode(node, OVERVIEWNAMEPROPERTY, "Overview");

                // The skin is fixed to 3 whatever the file says.
                table.mSkin = GuiTable.SKIN_MULTIGUI_SATINBLACK;

                TTPage overtviewpage = new TTPage(OverviewName, GetFileNameForOverviewImage(), Color.Black, 1);
                table.mPages.Add(overtviewpage);
                
                //Loop the central units
                foreach (XmlNode ccNode in node.SelectNodes("/CTC/CENTRAL_UNITS/CENTRAL_UNIT"))
                {
                    string name = ReadAttributeFromXmlNode(ccNode, NAMEPROPERTY, "Central unit");
                    string locationUrl = ReadAttributeFromXmlNode(ccNode, URLPROPERTY, "http://192.168.0.200:55959");
                    int xPosition = int.Parse(ReadAttributeFromXmlNode(ccNode, XPOSITIONPROPERTY, "0"));
                    int yPosition = int.Parse(ReadAttributeFromXmlNode(ccNode, YPOSITIONPROPERTY, "0"));
                    int width = int.Parse(ReadAttributeFromXmlNode(ccNode, WIDTHPROPERTY, "64"));
                    int height = int.Parse(ReadAttributeFromXmlNode(ccNode, HEIGHTPROPERTY, "64"));
                    int textLocation = int.Parse(ReadAttributeFromXmlNode(ccNode, TEXTLOCATIONPROPERTY, "0"));
                    string text = ReadAttributeFromXmlNode(ccNode, TEXTPROPERTY, "");
                    string imageName = ReadAttributeFromXmlNode(ccNode, "imgName", "Images/Connection002-S-normal.gif");
                    string extraInfo = ReadAttributeFromXmlNode(ccNode, "ExtraInfo", null);
                    bool disabled = bool.Parse(ReadAttributeFromXmlNode(ccNode, "Disabled", "false"));

                    // Units with this attribute false get no page, no installation and no overview
                    // icon.
                    bool addedToOverviewPage = bool.Parse(ReadAttributeFromXmlNode(ccNode, ADDED_TO_OVERVIEW_PAGE_PROPERTY, bool.TrueString));
                    if (addedToOverviewPage)
                    {
                        if (!disabled)
                        {
                            //Add the page with it's GUI
                            Installation inst = AddPageForCentralUnit(table, name, locationUrl);
                            if (inst != null)
                            {
                                inst.ExtraInfo = extraInfo;
                                // pageTarget is read after the unit page was appended. For
                                // example, with the overview at index 0, the first unit page makes
                                // Count 2, which matches the mKey of 2 assigned in
                                // AddPageForCentralUnit.
                                table.mPages[0].mItems.Add(new ConnectionItem(width, height, xPosition, yPosition, text, textLocation, table.mPages.Count, inst, imageName));
                                table.mInstallations.Add(inst);
                            }
                        }
                        else
                        {
                            // A disabled unit still shows an icon, but it has no page or
                            // installation.
                            table.mPages[0].mItems.Add(new ConnectionItem(width, height, xPosition, yPosition, text, textLocation, imageName));
                        }
                    }
                }

                //System alarms
                foreach (XmlNode alarmNode in node.SelectNodes("/CTC/ALARMS/SYSTEM_ALARM"))
                {
                    string line1 = ReadAttributeFromXmlNode(alarmNode, "Line1", "");
                    string line2 = ReadAttributeFromXmlNode(alarmNode, "Line2", "");
                    int alarmId = int.Parse(ReadAttributeFromXmlNode(alarmNode, "AlarmID", "0"));

                    // System alarms carry no installation or address.
                    Alarm alarm = new Alarm(line1, line2, null, null);
                    
                    // SortedList.Add throws on a repeated AlarmID, which makes Read return null.
                    table.mSystemAlarms.Add(alarmId, alarm);
                }

                //User alarms
                foreach (XmlNode alarmNode in node.SelectNodes("/CTC/ALARMS/USER_ALARM"))
                {
                    int.Parse(ReadAttributeFromXmlNode(alarmNode, "AlarmID", "0"));
                }

                return table;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads output.gui from a subfolder named after the unit and keeps only the first page and
        /// first installation. It renames both to the unit name and marks the installation as a
        /// control tower. Any exception returns null, and the caller then skips the unit.
        /// </summary>
        private Installation AddPageForCentralUnit(GuiTable ctTable, string Name, string locationUrl)
        {
            try
            {
                //Ppen de respectievelijke gui
                XMLReader reader = new XMLReader(mFolder + Name + "\\output.gui");
                Uri src = new Uri(locationUrl);
                GuiTable table1 = reader.Read(locationUrl);
                

                //overnemen van de namen | hier: rekening houden met de goede naam van invoegen
                table1.mPages[0].mName = Name;
                // The key is set before the page is added, so it equals the page's index plus one.
                table1.mPages[0].mKey = ctTable.mPages.Count + 1;
                // "GUI Data" is replaced by the unit name in the page source and in the image
                // names of items that show images.
                table1.mPages[0].mSrc = table1.mPages[0].mSrc.Replace("GUI Data", Name);

                foreach (var item in table1.mPages[0].mItems)
                {
                    if (item.mShowImage)
                    {
                        item.mImageName = item.mImageName.Replace("GUI Data", Name);
                    }
                }

                // overnemen installaties
                table1.mInstallations[0].mName = Name;
                table1.mInstallations[0].mControlTower = true;

                // overnemen pagina in de table
                ctTable.mPages.Add(table1.mPages[0]);
                

                return table1.mInstallations[0];
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        /// <summary>
        /// A missing attribute makes the indexer return null. The resulting exception is caught, so
        /// the default is returned.
        /// </summary>
        protected string ReadAttributeFromXmlNode(XmlNode xmlNode, string propertyName, string defaultValue)
        {
            try
            {
                return xmlNode.Attributes[propertyName].Value;
            }
            catch (Exception ex)
            {
                return defaultValue;
            }

        }

        /// <summary>
        /// Looks in mFolder for a file whose name without extension is exactly "overview", a
        /// case-sensitive match, and returns the full path of the first hit. For example,
        /// "overview.png" matches but "Overview.png" does not. With no match it returns "overview".
        /// </summary>
        internal static string GetFileNameForOverviewImage()
        {
            string fileName = "overview";
            string []dirFileNames = Directory.GetFiles(mFolder);
            foreach (string dirFileName in dirFileNames)
            {
                FileInfo fInfo = new FileInfo(dirFileName);
                if (Path.GetFileNameWithoutExtension(fInfo.Name).Equals(fileName))
                {
                    return fInfo.FullName;
                }
            }
            return fileName;
        }
    }
}
