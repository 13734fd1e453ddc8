/*
 * Loads a GUI configuration from an encoded file and turns it into a GuiTable. The constructor
 * reads the file byte by byte, reverses the byte encoding and compares a three-byte trailer to set
 * mDemo, then parses the result into the XmlDocument that every later call reads. Read then fills
 * the table in two passes: readXMLGUITable creates the one Installation and its house settings,
 * video door phones and centrals, and readPages adds the pages with their items plus the
 * installation's sensors, audio, motors, ventilation and alarms. Optional attributes go through
 * ReadNamedItemFromNodeMap or local try blocks, while most other failures end Read with null.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using System.IO;
using System.Drawing;
using System.Globalization;
using System.Collections;

using Cyladex.SmartCommunication;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.database;

namespace Cyladex.SmartLogic
{
    public class XMLReader
    {
        /// <summary>
        /// Set once by the constructor and stays null when loading fails, so every later read
        /// throws and Read returns null.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// Turned on only by getDecodedBuf when the trailer matches its computed values, and handed
        /// to GuiTable by Read.
        /// </summary>
        private bool mDemo;

        /// <summary>
        /// A missing file leaves the list empty, so getDecodedBuf throws while sizing its buffer.
        /// The catch swallows that and any load or parse error alike, leaving doc null.
        /// </summary>
        public XMLReader(string fileName)
        {
            try
            {
                List<int> bufferlist = new List<int>();

                if (File.Exists(fileName))
                {
                    bufferlist = getFileStreamList(fileName);
                }

                MemoryStream ms = new MemoryStream(getDecodedBuf(bufferlist));
                doc = new XmlDocument();
                doc.Load(ms);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Returns every byte of the file as an int, followed by the -1 that ReadByte gives at end
        /// of file, so a file of n bytes yields n + 1 entries; returns null if the file cannot be
        /// opened or read.
        /// </summary>
        private List<int> getFileStreamList(string fileName)
        {
            List<int> bufferlist = null;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    bufferlist = new List<int>();

                    int x = 0;
                    while (x >= 0)
                    {
                        x = fs.ReadByte();
                        bufferlist.Add(x);
                    }
                    return bufferlist;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Each entry except the last four is XORed with 0xff into inbuf; those four are three
        /// check bytes and the -1 end marker from getFileStreamList. While decoding, the running
        /// sum sp subtracts bytes at indexes divisible by 7 (including 0) and adds the others. It
        /// is clamped at 0 from below and reset to 1000000 once it passes 10000000000.
        /// </summary>
        private byte[] getDecodedBuf(List<int> list)
        {
            byte k1 = 0;
            byte k0 = 0;
            byte kc = 0;
            long sp = 0;
            int i;

            // Fewer than four entries make this size negative and throw. Exactly four give an
            // empty buffer, and the divisions by its length below then throw.
            byte[] inbuf = new byte[list.Count - 4];
            for (i = 0; i < list.Count - 4; i++)
            {
                inbuf[i] = (byte)(list[i] ^ 0xff);
                if (i % 7 == 0)
                    sp -= inbuf[i];
                else
                    sp += inbuf[i];
                if (sp < 0) sp = 0;
                if (sp > 10000000000) sp = 1000000;
            }

            // A positive sum under 1000000 is multiplied by 27 until it reaches at least 1000000,
            // while a zero sum stays zero and gives k1 = k0 = kc = 0. Example: decoded bytes 10,
            // 20, 30 give sp = 0 (10 subtracted, then clamped), 20, 50, and the scaling goes 50,
            // 1350, 36450, 984150, 26572050.
            while (sp > 0 && sp < 1000000)
              sp *= 27;

            // Ok, now we know the license version!
            k1 = (byte)((sp) / inbuf.Length);
            // k1 and k0 are the quotient and the remainder of sp by the buffer length, each cut to
            // its low 8 bits. In the example with length 3, 26572050 / 3 = 8857350, whose low byte
            // is 6, and the remainder is 0.
            k0 = (byte)((sp) % inbuf.Length);
            // In the example kc = (6 * 10 + 0 * 7) / 2 = 30, also truncated to a byte.
            kc = (byte)((k1 * 10 + k0 * 7)/2);

            // After the loop i equals Count - 4, so the three compared entries are the ones right
            // after the data, XORed with 0xff like the rest. mDemo becomes true only when all
            // three match; the trailing -1 is never read.
            if (k1 == (byte)(list[i] ^ 0xff) && k0 == (byte)(list[i + 1] ^ 0xff) && kc == (byte)(list[i + 2] ^ 0xff))
                mDemo = true;

            // The trailer is left out of the returned bytes, so the XmlDocument sees only the
            // data.
            return inbuf;
        }



        /// <summary>
        /// readXMLGUITable must run first because it creates mInstallations[0] and the video door
        /// phones that readPages and its URL items use. Any exception from either pass, including
        /// the one from a null doc, yields null rather than a partial table.
        /// </summary>
        public GuiTable Read(string locationurl)
        {
            try
            {
                GuiTable tabel = new GuiTable(mDemo);
                readXMLGUITable(tabel, locationurl);
                readPages(tabel, tabel.mInstallations[0]);
                return tabel;
            }
            catch (System.Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Reads the first HUIS element into the table, creates the single Installation at index 0,
        /// then adds the video door phones and centrals to it. The centrales, fullscreen, width,
        /// height, dag, maand, jaar and prosoftversion attributes are required, and a missing one
        /// throws out to Read.
        /// </summary>
        private void readXMLGUITable(GuiTable tabel, string locationurl)
        {
            // Only the first HUIS element is used; without one, reading its attributes throws.
            XmlNamedNodeMap huis = doc.GetElementsByTagName("HUIS")[0].Attributes;

            string central = huis.GetNamedItem("centrales").Value;
            tabel.mInstallations.Add(new Installation("installation", central));
            // When useLocationIP is true and a location URL is given, host and port come from that
            // URL instead of the ipaddress and portnr attributes. The port is the URL's port minus
            // 3, so a URL on port 8083 gives 8080; a malformed URL throws out to Read.
            if (bool.Parse(ReadNamedItemFromNodeMap(huis, "useLocationIP", "false")) && locationurl != null)
            {
                Uri locUri = new Uri(locationurl);
                tabel.mInstallations[0].mServerName = locUri.Host;
                tabel.mInstallations[0].mPortNr = locUri.Port -3;
            }
            else
            {
                tabel.mInstallations[0].mServerName = huis.GetNamedItem("ipaddress").Value;
                tabel.mInstallations[0].mPortNr = Int32.Parse(huis.GetNamedItem("portnr").Value);
            }
            tabel.mFullscreen = Boolean.Parse(huis.GetNamedItem("fullscreen").Value);
            tabel.mBreedte = Int32.Parse(huis.GetNamedItem("width").Value);
            tabel.mHoogte = Int32.Parse(huis.GetNamedItem("height").Value);

            int dag = Int32.Parse(huis.GetNamedItem("dag").Value);
            int mun = Int32.Parse(huis.GetNamedItem("maand").Value);
            int jaar = Int32.Parse(huis.GetNamedItem("jaar").Value);
            // An impossible date, such as day 31 of month 2, throws out to Read.
            tabel.mInstallations[0].mCreationDate = new DateTime(jaar, mun, dag);
            try
            {
                // A missing or unparsable audiofb turns audio feedback on.
                tabel.mAudioFB = Boolean.Parse(huis.GetNamedItem("audiofb").Value);
            }
            catch (Exception) { tabel.mAudioFB = true; }

            // skin and key share one try, so if either is missing or bad, both fall back to skin 1
            // and key 0, even when skin parsed.
            try
            {
                tabel.mSkin = Int32.Parse(huis.GetNamedItem("skin").Value);
                tabel.mInstallations[0].mKey = Int32.Parse(huis.GetNamedItem("key").Value);
            }
            catch (Exception)
            {
                tabel.mSkin = 1;
                tabel.mInstallations[0].mKey = 0;
            }
            try
            {
                // Without a name attribute, mGuiName keeps whatever GuiTable gave it.
                tabel.mGuiName = huis.GetNamedItem("name").Value;
            }
            catch (Exception) { /* Forget the name... */}

            tabel.mProsoftVersion = huis.GetNamedItem("prosoftversion").Value;
            tabel.MaiorType = int.Parse(ReadNamedItemFromNodeMap(huis, "MAIOR", "0"));

            // VDPs
            XmlNodeList l = doc.GetElementsByTagName("VIDEO_DOOR_PHONE");
            // Each VIDEO_DOOR_PHONE must have key, url, cen, fnc, ld and name; otherwise the
            // exception leaves this method and Read returns null. Door phones are stored under
            // their key attribute.
            for (int j = 0; j < l.Count; j++)
            {
                XmlNamedNodeMap pdefault = l.Item(j).Attributes;

                int k = int.Parse(pdefault.GetNamedItem("key").Value);
                string call_id = ReadNamedItemFromNodeMap(pdefault, "call_id", null);
                string url = pdefault.GetNamedItem("url").Value;
                int centralNr = int.Parse(pdefault.GetNamedItem("cen").Value);
                int function = int.Parse(pdefault.GetNamedItem("fnc").Value);
                int loadnr = int.Parse(pdefault.GetNamedItem("ld").Value);

                String namenl = pdefault.GetNamedItem("name").Value;

                String dtmf = "";
                String dtmfTalk = "";
                String username = "";
                String password = "";
                String dtmfStop = "";
                int videoCodec = -1;


                // Within this block dtmf is required. If it is missing, the later reads are
                // skipped and those fields keep their initial values, leaving videoCodec at -1;
                // with dtmf present, a missing videocodec reads as 0.
                try
                {
                    dtmf = pdefault.GetNamedItem("dtmf").Value;
                    dtmfTalk = ReadNamedItemFromNodeMap(pdefault, "dtmfTalk", "");
                    username = ReadNamedItemFromNodeMap(pdefault, "username", "");
                    password = ReadNamedItemFromNodeMap(pdefault, "password", "");
                    videoCodec = Int32.Parse(ReadNamedItemFromNodeMap(pdefault, "videocodec", "0"));
                    dtmfStop = ReadNamedItemFromNodeMap(pdefault, "dtmfStop", "");
                }
                catch (Exception) { }



                // The shorter constructor, without credentials and codec, is chosen when username
                // and password are both empty and url is null; every other case passes all twelve
                // values.
                if (username.Equals("") && password.Equals("") && url == null)
                {
                    tabel.mInstallations[0].mVideoDoorPhones.Add(k, new TTVideoDoorPhone(call_id, url, centralNr, function, loadnr, namenl, dtmf, dtmfTalk, dtmfStop));
                }
                else
                {
                    tabel.mInstallations[0].mVideoDoorPhones.Add(k, new TTVideoDoorPhone(call_id, url, centralNr, function, loadnr, namenl, dtmf, dtmfTalk, dtmfStop, username, password, videoCodec));

                }
            }

            // CENTRALES
            try
            {
                // All CENTRALE elements share one try, so the first one with a missing or bad
                // attribute stops the loop. Centrals added before it are kept, and no error
                // reaches Read.
                XmlNodeList centrales = doc.GetElementsByTagName("CENTRALE");
                for (int i = 0; i < centrales.Count; i++)
                {
                    XmlAttributeCollection c = centrales.Item(i).Attributes;
                    String ipAddress = c.GetNamedItem("ipaddress").Value;
                    // The stored port is one above the configured value, so 4000 becomes 4001.
                    int portnr = Int32.Parse(c.GetNamedItem("portnr").Value) + 1;
                    int key = Int32.Parse(c.GetNamedItem("key").Value);
                    tabel.mInstallations[0].mCentrales.Add(key, new TTCentrale(ipAddress, portnr));
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Builds the pages in document order, then reads the SENSORZONE, AUDIOSOURCE, AUDIOZONE,
        /// MOTOR, VENTILATIONFUNCTION and ALARM elements into inst's installation. Inside a page,
        /// each ITEM, URL and GOTO element is parsed in its own try, so a bad one is dropped alone.
        /// A bad PAGE attribute, or a bad element in the later sections, throws out to Read.
        /// </summary>
        private void readPages(GuiTable tabel, Installation inst)
        {
            XmlNodeList pages = doc.GetElementsByTagName("PAGE");
            for (int i = 0; i < pages.Count; i++)
            {
                XmlNode xmlc = pages[i];
                XmlAttributeCollection c = xmlc.Attributes;
                String pageName = c.GetNamedItem("naam").Value;
                String source = c.GetNamedItem("src").Value;
                int red = Int32.Parse(c.GetNamedItem("red").Value);
                int green = Int32.Parse(c.GetNamedItem("green").Value);
                int blue = Int32.Parse(c.GetNamedItem("blue").Value);
                int pageIndex = Int32.Parse(c.GetNamedItem("index").Value);
                // tabel.mPages[i] below relies on this append putting page i at index i, which
                // holds as long as mPages starts empty.
                tabel.mPages.Add(new TTPage(pageName, source, Color.FromArgb(red, green, blue), pageIndex));
                // GetElementsByTagName on the page element finds ITEM elements at any depth below
                // this page only.
                XmlNodeList items = ((XmlElement)xmlc).GetElementsByTagName("ITEM");
                for (int j = 0; j < items.Count; j++)
                {
                    XmlNamedNodeMap m = items[j].Attributes;
                    try
                    {
                        // cen is parsed as an int and cut to its low byte, so 300 becomes 44. The
                        // other byte fields reject values over 255, and that drops the item.
                        byte cen = (byte)Int32.Parse(m.GetNamedItem("cen").Value);
                        byte fnc = Byte.Parse(m.GetNamedItem("fnc").Value);
                        byte opt = Byte.Parse(m.GetNamedItem("opt").Value);
                        byte lvl = Byte.Parse(m.GetNamedItem("lvl").Value);
                        byte act = Byte.Parse(ReadNamedItemFromNodeMap(m, "act", "0"));


                        List<byte> datalist = new List<byte>();

                        try
                        {
                            // Reads data0, data1 and so on until the first missing or unparsable
                            // one ends the loop through the swallowed exception. For example,
                            // data0 = 5 and data1 = 7 with no data2 give the bytes 5, 7, and no
                            // data0 gives an empty array.
                            int po = 0;
                            while (true)
                            {
                                datalist.Add(Byte.Parse(m.GetNamedItem("data" + po).Value));
                                po++;
                            }
                        }
                        catch (Exception) { }


                        String target = ReadNamedItemFromNodeMap(m, "target", "");
                        
                        int loadNummer = Int32.Parse(m.GetNamedItem("ld").Value);
                        short ld = (short)loadNummer;
                        // For function 0x06, a load number above 0xffff keeps only its low 16
                        // bits, so 65541 (0x10005) becomes 5.
                        if (fnc == 0x06 && loadNummer > 0xffff)
                            ld = (short)(ld & 0xffff);

                        int icon = Int32.Parse(m.GetNamedItem("icon").Value);
                        String pic = m.GetNamedItem("pic").Value;
                        bool showPic = Boolean.Parse(m.GetNamedItem("showpic").Value);
                        bool scalePic = Boolean.Parse(m.GetNamedItem("scalepic").Value);

                        int imgwidth = Int32.Parse(m.GetNamedItem("imgwidth").Value);
                        // A zero icon width or height falls back to 32 for ITEM elements, while
                        // URL and GOTO elements keep 0.
                        if (imgwidth == 0)
                            imgwidth = 32;

                        int imgheight = Int32.Parse(m.GetNamedItem("imgheight").Value);
                        if (imgheight == 0)
                            imgheight = 32;


                        int xpos = Int32.Parse(m.GetNamedItem("xpos").Value);
                        int ypos = Int32.Parse(m.GetNamedItem("ypos").Value);
                        int width = Int32.Parse(m.GetNamedItem("width").Value);
                        int height = Int32.Parse(m.GetNamedItem("height").Value);
                        String name = m.GetNamedItem("name").Value;
                        int textpos = Int32.Parse(m.GetNamedItem("text").Value);
                        bool defOpen = Boolean.Parse(m.GetNamedItem("defopen").Value);
                        int dispx = Int32.Parse(m.GetNamedItem("dispx").Value);
                        int dispy = Int32.Parse(m.GetNamedItem("dispy").Value);
                        int dispWidth = Int32.Parse(m.GetNamedItem("dispwidth").Value);
                        int dispHeight = Int32.Parse(m.GetNamedItem("dispheight").Value);

                        bool readOnly = Boolean.Parse(m.GetNamedItem("readonly").Value);

                        // pwdprotect and alldefopen are optional and default to false. Every
                        // attribute read directly with GetNamedItem is required, and a missing one
                        // drops the item.
                        Boolean pwdProtect = false;
                        try
                        {
                            pwdProtect = Boolean.Parse(m.GetNamedItem("pwdprotect").Value);
                        }
                        catch (Exception) { }

                        Rectangle buttonDescriptionRectangle = new Rectangle(dispx, dispy, dispWidth, dispHeight);

                        Boolean showAllInPage = false;
                        try
                        {
                            showAllInPage = Boolean.Parse(m.GetNamedItem("alldefopen").Value);
                        }
                        catch (Exception) { }
                        // ld, lvl and opt are passed in a different order from how they are read,
                        // and -1 fills the slot where GOTO items pass their page index.
                        if (fnc != 0) // Prevent loading of empty pages.
                            tabel.mPages[i].mItems.Add(new Item(cen, fnc, ld, lvl, opt, act, datalist.ToArray(), icon, pic, showPic, scalePic, imgwidth, imgheight, xpos, ypos, width, height, name, textpos, defOpen, buttonDescriptionRectangle, readOnly, pwdProtect, target, -1, showAllInPage, inst));




                    }
                    catch (Exception ex)
                    {
                        // The message is kept only in a local, so a rejected item is silently left
                        // off the page.
                        String error = ex.Message;
                    }
                }

                // URL elements become items with 0x01 in the first slot, the fixed 0xd8 in the
                // second, zeros for load, level and option, and no data bytes.
                items = ((XmlElement)xmlc).GetElementsByTagName("URL");
                for (int j = 0; j < items.Count; j++)
                {
                    XmlNamedNodeMap m = items[j].Attributes;
                    try
                    {
                        byte cen = 0xd8; //216 : URL function id number;
                        
                        byte act = Byte.Parse(ReadNamedItemFromNodeMap(m, "act", "0"));

                        // ld is optional and 0 when missing; for act 0x71 it is the key looked up
                        // among the door phones read by readXMLGUITable.
                        short ld = Int16.Parse(ReadNamedItemFromNodeMap(m, "ld", "0"));
                        string username = "";
                        string password = "";
                        string url = "";
                        int videoCodec = 0;

                        // act 218 marks the whole page as a video door phone page and leaves the
                        // item's url empty. act 0x71 with a known door phone copies its url,
                        // credentials and codec. Any other act, or 0x71 with an unknown key, takes
                        // the url from the required target attribute.
                        if (act == 218)
                        {
                            tabel.mPages[i].mIsVideoDoorPhonePage = true;
                        } else if (act == 0x71 && tabel.mInstallations[0].mVideoDoorPhones.ContainsKey(ld))
                        {
                            TTVideoDoorPhone vdp = (TTVideoDoorPhone)tabel.mInstallations[0].mVideoDoorPhones[ld];
                            username = vdp.mUsername;
                            password = vdp.mPasswoord;
                            videoCodec = vdp.mVideocodec;
                            url = vdp.mUrl;
                        }
                        else
                        {

                            url = m.GetNamedItem("target").Value;
                        }

                        

                        int icon = Int32.Parse(m.GetNamedItem("icon").Value);
                        String pic = m.GetNamedItem("pic").Value;
                        bool showPic = Boolean.Parse(m.GetNamedItem("showpic").Value);
                        bool scalePic = Boolean.Parse(m.GetNamedItem("scalepic").Value);

                        int imgwidth = Int32.Parse(m.GetNamedItem("imgwidth").Value);
                        int imgheight = Int32.Parse(m.GetNamedItem("imgheight").Value);


                        int xpos = Int32.Parse(m.GetNamedItem("xpos").Value);
                        int ypos = Int32.Parse(m.GetNamedItem("ypos").Value);
                        int width = Int32.Parse(m.GetNamedItem("width").Value);
                        int height = Int32.Parse(m.GetNamedItem("height").Value);
                        String name = m.GetNamedItem("name").Value;
                        int textpos = Int32.Parse(m.GetNamedItem("text").Value);
                        bool defOpen = Boolean.Parse(m.GetNamedItem("defopen").Value);
                        int dispx = Int32.Parse(m.GetNamedItem("dispx").Value);
                        int dispy = Int32.Parse(m.GetNamedItem("dispy").Value);
                        int dispWidth = Int32.Parse(m.GetNamedItem("dispwidth").Value);
                        int dispHeight = Int32.Parse(m.GetNamedItem("dispheight").Value);

                        bool readOnly = Boolean.Parse(m.GetNamedItem("readonly").Value);

                        Boolean pwdProtect = false;
                        try
                        {
                            pwdProtect = Boolean.Parse(m.GetNamedItem("pwdprotect").Value);
                        }
                        catch (Exception) { }

                        Rectangle buttonDescriptionRectangle = new Rectangle(dispx, dispy, dispWidth, dispHeight);

                        Boolean showAllInPage = false;
                        try
                        {
                            showAllInPage = Boolean.Parse(m.GetNamedItem("alldefopen").Value);
                        }
                        catch (Exception) { }
                        Item urlItem = new Item(0x01, cen, 0, 0, 0, act, null, icon, pic, showPic, scalePic, imgwidth, imgheight, xpos, ypos, width, height, name, textpos, defOpen, buttonDescriptionRectangle, readOnly, pwdProtect, url, -1, showAllInPage, inst);
                        // Credentials and codec are set after construction, and outside the door
                        // phone case they stay empty and 0.
                        urlItem.mUsername = username;
                        urlItem.mPasswoord = password;
                        urlItem.mVideoCodec = videoCodec;
                        tabel.mPages[i].mItems.Add(urlItem);
                      

                    }
                    catch (Exception ex)
                    {
                        String error = ex.Message;
                    }
                }

                // GOTO items share the 0x01 and 0xd8 header with URL items but use act 0x65, an
                // empty description rectangle and no url. They put the index attribute where the
                // other items pass -1, and they read no optional attributes.
                items = ((XmlElement)xmlc).GetElementsByTagName("GOTO");
                for (int j = 0; j < items.Count; j++)
                {
                    XmlNamedNodeMap m = items[j].Attributes;
                    try
                    {
                        int index = Int32.Parse(m.GetNamedItem("index").Value);

                        int icon = Int32.Parse(m.GetNamedItem("icon").Value);
                        String pic = m.GetNamedItem("pic").Value;
                        bool showPic = Boolean.Parse(m.GetNamedItem("showpic").Value);
                        bool scalePic = Boolean.Parse(m.GetNamedItem("scalepic").Value);

                        int imgwidth = Int32.Parse(m.GetNamedItem("imgwidth").Value);
                        int imgheight = Int32.Parse(m.GetNamedItem("imgheight").Value);

                        int xpos = Int32.Parse(m.GetNamedItem("xpos").Value);
                        int ypos = Int32.Parse(m.GetNamedItem("ypos").Value);
                        int width = Int32.Parse(m.GetNamedItem("width").Value);
                        int height = Int32.Parse(m.GetNamedItem("height").Value);
                        String name = m.GetNamedItem("name").Value;
                        int textpos = Int32.Parse(m.GetNamedItem("text").Value);
                        tabel.mPages[i].mItems.Add(new Item(0x01, (byte)0xd8, 0, 0, 0, (byte)0x65, null, icon, pic, showPic, scalePic, imgwidth, imgheight, xpos, ypos, width, height, name, textpos, false, new Rectangle(0,0,0,0), false, false, "", index, false, inst));

                    }
                    catch (Exception ex)
                    {
                        String error = ex.Message;
                    }
                }
            }

            // SENSORZONES
            pages = doc.GetElementsByTagName("SENSORZONE");
            // No try guards this loop, so any bad SENSORZONE makes Read return null. fnc, ld1, ld2
            // and ld3 each hold the two values from the attributes ending in 0 and 1, such as ld10
            // and ld11.
            for (int i = 0; i < pages.Count; i++)
            {
                XmlNamedNodeMap m = pages[i].Attributes;
                String name = m.GetNamedItem("name").Value;
                int[] fnc = new int[2];
                int[] ld1 = new int[2];
                int[] ld2 = new int[2];
                int[] ld3 = new int[2];
                int type = Int32.Parse(m.GetNamedItem("type").Value);
                byte cen = Byte.Parse(m.GetNamedItem("cen").Value);
                fnc[0] = Int32.Parse(m.GetNamedItem("fnc0").Value);
                fnc[1] = Int32.Parse(m.GetNamedItem("fnc1").Value);
                ld1[0] = Int32.Parse(m.GetNamedItem("ld10").Value);
                ld1[1] = Int32.Parse(m.GetNamedItem("ld11").Value);
                ld2[0] = Int32.Parse(m.GetNamedItem("ld20").Value);
                ld2[1] = Int32.Parse(m.GetNamedItem("ld21").Value);
                ld3[0] = Int32.Parse(m.GetNamedItem("ld30").Value);
                ld3[1] = Int32.Parse(m.GetNamedItem("ld31").Value);
                // speedcount is optional and 0 when absent; only sensors outside types 7, 102, 8
                // and 9 receive it.
                int speedCount = 0;
                if (m.GetNamedItem("speedcount") != null)
                    speedCount = Int32.Parse(m.GetNamedItem("speedcount").Value);
                short ld = Int16.Parse(m.GetNamedItem("ld").Value);

                // Types 7 and 102 take a range, unit and decimal settings. min and max are parsed
                // with the invariant culture, so they must use a dot, as in 12.5.
                if (type == 7 || type == 102)
                {

                    float minVal = float.Parse(m.GetNamedItem("min").Value, CultureInfo.InvariantCulture);
                    float maxVal = float.Parse(m.GetNamedItem("max").Value, CultureInfo.InvariantCulture);
                    String unit = m.GetNamedItem("unit").Value;
                    int dec = Int32.Parse(m.GetNamedItem("dec").Value);
                    int sign = Int32.Parse(m.GetNamedItem("sign").Value);
                    // Every sensor is keyed by its central, function 0x14 and the ld attribute.
                    tabel.mInstallations[0].mSensors.Add(new TTAdres(cen, 0x14, ld), new Sensor(name, type, fnc, ld1, ld2, ld3, minVal, maxVal, unit, dec, sign));
                }
                else if (type == 9 || type == 8)
                { // the kwh sensor
                    int pulsPerUnit = Int32.Parse(m.GetNamedItem("pulsperunit").Value);
                    string unit = m.GetNamedItem("unit").Value;
                    String rtUnit = m.GetNamedItem("rtunit").Value;
                    int dec = Int32.Parse(m.GetNamedItem("dec").Value);
                    bool showRealTime = bool.Parse(m.GetNamedItem("showRealTime").Value);
                    int rtUnitsPerUnit = Int32.Parse(m.GetNamedItem("rtunitsperunit").Value);
                    int timebase = Int32.Parse(m.GetNamedItem("timebase").Value);
                    tabel.mInstallations[0].mSensors.Add(new TTAdres(cen, 0x14, ld), new Sensor(name, type, fnc, ld1, ld2, ld3, pulsPerUnit, unit, rtUnit, dec, showRealTime, rtUnitsPerUnit, timebase));
                }
                else
                {
                    tabel.mInstallations[0].mSensors.Add(new TTAdres(cen, 0x14, ld), new Sensor(name, type, fnc, ld1, ld2, ld3, speedCount));
                }
            }

            // AUDIOSOURCES
            pages = doc.GetElementsByTagName("AUDIOSOURCE");
            // AUDIOSOURCE elements are read before AUDIOZONE because zones look their sources up
            // by nr in mAudioSources.
            foreach (XmlNode n in pages)
            {
                XmlNamedNodeMap m = n.Attributes;
                int nr = Int32.Parse(m.GetNamedItem("nr").Value);
                String name = m.GetNamedItem("name").Value;
                SortedList<int, String> l = new SortedList<int, String>();
                // Presets come from the attributes preset78 to preset87 and are stored under 0 to
                // 9, so preset80 lands in slot 2. All ten are required, and a missing one throws
                // out to Read.
                for (int i = 0; i < 10; i++)
                {
                    String preset = m.GetNamedItem("preset" + (i + 78)).Value;
                    l.Add(i, preset);
                }
                tabel.mInstallations[0].mAudioSources.Add(nr, new AudioSource(nr, name, l));
            }

            // AUDIOZONES

            pages = doc.GetElementsByTagName("AUDIOZONE");
            for (int i = 0; i < pages.Count; i++)
            {
                XmlNamedNodeMap m = pages[i].Attributes;
                String name = m.GetNamedItem("name").Value;
                byte cen = Byte.Parse(m.GetNamedItem("cen").Value);
                short ld = Int16.Parse(m.GetNamedItem("ld").Value);
                AudioZone audioZone = new AudioZone(name);
                // The zone is registered under function 0x1f before its sources are filled, so it
                // stays even if none of them resolve.
                tabel.mInstallations[0].mAudio.Add(new TTAdres(cen, 0x1f, ld), audioZone);
                try
                {
                    for (int j = 0; j < 8; j++)
                    {
                        // Each of source0 to source7 is tried alone, so a missing or failing one
                        // leaves that slot out and the zone keeps the rest.
                        try
                        {
                            int nr = Int32.Parse(m.GetNamedItem("source" + j).Value);
                            audioZone.mAudioSources.Add(j, tabel.mInstallations[0].mAudioSources[nr]);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // MOTORS

            pages = doc.GetElementsByTagName("MOTOR");
            for (int i = 0; i < pages.Count; i++)
            {
                XmlNamedNodeMap m = pages[i].Attributes;
                String name = m.GetNamedItem("name").Value;
                byte cen = Byte.Parse(m.GetNamedItem("cen").Value);
                int lor = Int32.Parse(m.GetNamedItem("ld").Value);
                short ld = (short)lor;
                // A load number above 0xffff keeps its low 16 bits, as for ITEM elements with
                // function 0x06.
                if (lor > 0xffff)
                    ld = (short)(ld & 0xffff);

                // Missing texts default to Open and Closed, arrows to ARROW_UP and ARROW_DOWN, and
                // the up and down positions to 0 and 100.
                String zeroStr = ReadNamedItemFromNodeMap(m, "zeroText", "Open");

                String hundStr = ReadNamedItemFromNodeMap(m, "hundredText", "Closed");
                MotorArrows zeroArr = (MotorArrows)(Int32.Parse(ReadNamedItemFromNodeMap(m, "zeroArrow", "" + (int)MotorArrows.ARROW_UP)));
                MotorArrows hundArr = (MotorArrows)(Int32.Parse(ReadNamedItemFromNodeMap(m, "hundredArrow", "" + (int)MotorArrows.ARROW_DOWN)));


                int upp = Int32.Parse(ReadNamedItemFromNodeMap(m, "upPosition", "0"));
                int downp = Int32.Parse(ReadNamedItemFromNodeMap(m, "downPosition", "100"));

                // Motors are keyed by their central, function 0x06 and ld.
                tabel.mInstallations[0].mMotors.Add(new TTAdres(cen, 0x06, ld), new Motor(name, zeroStr, hundStr, zeroArr, hundArr, upp, downp));
            }

            // VENTILATION FUNCTIONS

            pages = doc.GetElementsByTagName("VENTILATIONFUNCTION");
            for (int i = 0; i < pages.Count; i++)
            {
                XmlNamedNodeMap m = pages[i].Attributes;
                String name = m.GetNamedItem("name").Value;
                byte cen = Byte.Parse(m.GetNamedItem("cen").Value);
                int lor = Int32.Parse(m.GetNamedItem("ld").Value);
                short ld = (short)lor;
                if (lor > 0xffff)
                    ld = (short)(ld & 0xffff);
                int speedMode = Int32.Parse(m.GetNamedItem("speedmode").Value);
                // speedmode is cast straight to FanSupportedSpeeds, and ventilations are keyed
                // under function 0x13.
                tabel.mInstallations[0].mVents.Add(new TTAdres(cen, 0x13, ld), new Ventilation(name, (FanSupportedSpeeds)speedMode));
            }

            // Alarm zones
            pages = doc.GetElementsByTagName("ALARM");
            for (int i = 0; i < pages.Count; i++)
            {
                XmlNamedNodeMap m = pages[i].Attributes;

                // beeps is optional and defaults to 0.
                int beeps = Int32.Parse(ReadNamedItemFromNodeMap(m, "beeps", "0"));
                byte cen = Byte.Parse(m.GetNamedItem("cen").Value);
                short ld = Int16.Parse(m.GetNamedItem("ld").Value);
                string txtOn = m.GetNamedItem("text1").Value;
                string txtOff = m.GetNamedItem("text2").Value;

                // The Alarm gets the address with the real central, but its key in mAlarms is
                // built with central 0 and the same ld.
                Alarm alarm = new Alarm(txtOn, txtOff, tabel.mInstallations[0], new TTAdres(cen, 0x36, ld));
                alarm.mBeeps = beeps;
                tabel.mInstallations[0].mAlarms.Add(
                    new TTAdres(0, 0x36, ld),
                    alarm
                    );
            }
        } // readpages

        /// <summary>
        /// Returns the attribute's value, or defaultVal when the attribute is missing, since
        /// GetNamedItem then gives null and reading Value throws. A present but empty attribute
        /// returns the empty string, not the default.
        /// </summary>
        private String ReadNamedItemFromNodeMap(XmlNamedNodeMap nnm, String value, String defaultVal)
        {
            try
            {
                return nnm.GetNamedItem(value).Value;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }
    }
}
