/*
 * Holds per-serial-port search settings and keeps them in an XML file through XmlSerializer.
 * SearchOptionHelper owns one static SearchOptions whose COM list holds the SearchPort entries,
 * looked up by port number. Init must run first, because it creates that list and, when the file
 * exists, replaces the whole object with the deserialized one. GetSearchOptions looks up a port in
 * the list. SaveSearchPortOptions inserts or replaces an entry and then rewrites the entire file
 * from the in-memory list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Linq;


namespace LANNOTRA
{
    public class SearchOptions
    {
        /// <summary>
        /// Serialized as a sequence of SearchPort elements; the helper uses Port as the key, and
        /// entries added through SaveSearchPortOptions keep at most one per port.
        /// </summary>
        public List<SearchPort> COM;
    }

    public class SearchPort
    {

        /// <summary>
        /// Written as an XML attribute of the SearchPort element rather than as a child element;
        /// this is the value matched against the requested port number.
        /// </summary>
        [XmlAttribute]
        public decimal Port; // Attribute

        [XmlElement(IsNullable=false)]
        public decimal Start;

        /// <summary>
        /// When a loaded file lacks an element, XmlSerializer keeps the value set by these
        /// initializers, so End stays 10 and Timeout stays 300.
        /// </summary>
        public decimal End = 10;

        public decimal Timeout = 300;

        public bool needRUAddress = false;

        public _Baudrate Baudrate = new _Baudrate();

        public _Checksum Checksum = new _Checksum();

        public _Protocol Protocol = new _Protocol();

        public _DataFormat DataFormat = new _DataFormat();

    }

    /// <summary>
    /// Each rate is an independent flag, so several can be selected at once; by default both 115200
    /// and 9600 are on. The IsNullable attribute applies only to the field directly after it.
    /// </summary>
    public class _Baudrate { // Element
        [XmlElement(IsNullable=false)]
        public bool B115200 = true;
        public bool B57600 = false;
        public bool B38400 = false;
        public bool B19200 = false;
        public bool B9600 = true;
        public bool B4800 = false;
        public bool B2400 = false;
        public bool B1200 = false;
    }

    /// <summary>
    /// Enable and Disable are stored as separate flags; nothing in this class ties one to the
    /// other.
    /// </summary>
    public class _Checksum { 
        [XmlElement(IsNullable=false)]
        public bool Enable = false;
        public bool Disable = true; 
    }

    /// <summary>
    /// As with the rates, more than one protocol may be true; DCON and RTU both start enabled.
    /// </summary>
    public class _Protocol
    {
        [XmlElement(IsNullable = false)]
        public bool DCON = true;
        public bool RTU = true;
        public bool ASCII = false;
    }

    public class _DataFormat
    {
        [XmlElement(IsNullable=false)]
        public bool N81 = true;
        public bool N82 = false;
        public bool E81 = false;
        public bool O81 = false;
    }
     
    public static class SearchOptionHelper
    {

        /// <summary>
        /// Built once when the class is first used; the folder path is joined without adding a
        /// separator, so it must already end with one.
        /// </summary>
        private static string filePathName = gPath.searchOptionPath + "SearchOption.xml";
        
        /// <summary>
        /// Its COM list stays null until Init runs, so calling the lookup or save methods first
        /// throws on the list access.
        /// </summary>
        private static SearchOptions gOptions = new SearchOptions();
        /// <summary>
        /// 初始化（設定） gOptions 值。
        /// </summary>
        public static void Init()
        {
            //  gOptions 已經在前面 初始化了。

            gOptions.COM = new List<SearchPort>();
            if (File.Exists(filePathName))
            {
                LoadOptions();
            }
        }

        /// <summary>
        /// 取得搜尋設定值
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public static SearchPort GetSearchOptions(int port)
        {
            // Returned unchanged when no entry matches, giving a fresh object with Port 0 and the
            // field defaults. A match returns the stored instance itself, so changes to it alter
            // the in-memory options and are written out by any later save.
            SearchPort temp = new SearchPort();

            foreach (SearchPort sd in gOptions.COM)
            {
                if (sd.Port == port)
                { 
                    temp = sd;
                    break;
                }
            }
            return temp;
        }
        /// <summary>
        /// 儲存 搜尋設定
        /// </summary>
        /// <param name="comObj"></param>
        /// <returns></returns>
        public static bool SaveSearchPortOptions(SearchPort comObj)
        {
            
            XmlSerializer xs = new XmlSerializer(typeof(SearchOptions));

            // The writer overwrites the file, so the file is replaced in full by the serialized
            // list.
            TextWriter tw = new StreamWriter(filePathName);

            if (comObj != null)
            {
                // An existing entry for the same port is replaced; otherwise the port is appended.
                int idx = gOptions.COM.FindIndex(p => p.Port == comObj.Port);
                if (idx >= 0) gOptions.COM[idx] = comObj;
                else gOptions.COM.Add(comObj);
            }
            else return false;

            try
            {
                // Serializes the whole options object, not just comObj, so every port's settings
                // are rewritten together.
                xs.Serialize(tw, gOptions);
                tw.Close();
                return true;
            }
            catch (IOException)
            {
                return false;
            }

            
        }

        /// <summary>
        /// 讀取搜尋設定值
        /// </summary>
        private static void LoadOptions()
        {

            XmlSerializer xs = new XmlSerializer(typeof(SearchOptions));

            // These handlers only print XML content that matches no known field; deserialization
            // carries on past it.
            xs.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
            xs.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);           
             
            
            FileStream fs = new FileStream(filePathName, FileMode.Open);

            // A missing file throws FileNotFoundException.
            gOptions = (SearchOptions)xs.Deserialize(fs);
            fs.Close();

            // Everything below only echoes the loaded settings to the console and changes no
            // state.
            if (gOptions.COM.Count > 0)
            {

                foreach(SearchPort sd in gOptions.COM)
                {
                    Console.WriteLine("Comport: "+sd.Port);
                    Console.WriteLine("Start: " + sd.Start);
                    Console.WriteLine("End: " + sd.End);
                    Console.WriteLine("Timeout: " + sd.Timeout);
                    Console.WriteLine("RU_Address:" + sd.needRUAddress);

                    Console.WriteLine("Checksum Enable: " + sd.Checksum.Enable);
                    Console.WriteLine("Checksum Disable: " + sd.Checksum.Disable);

                    Console.WriteLine("B115200: " + sd.Baudrate.B115200);
                    Console.WriteLine("B57600: " + sd.Baudrate.B57600);
                    Console.WriteLine("B38400: " + sd.Baudrate.B38400);
                    Console.WriteLine("B19200: " + sd.Baudrate.B19200);
                    Console.WriteLine("B9600: " + sd.Baudrate.B9600);
                    Console.WriteLine("B4800: " + sd.Baudrate.B4800);
                    Console.WriteLine("B1200: " + sd.Baudrate.B1200);

                    Console.WriteLine("DCON:" + sd.Protocol.DCON);
                    Console.WriteLine("RTU:" + sd.Protocol.RTU);
                    Console.WriteLine("ASCII:"+ sd.Protocol.ASCII);

                    Console.WriteLine("N81:" + sd.DataFormat.N81);
                    Console.WriteLine("N82:" + sd.DataFormat.N82);
                    Console.WriteLine("E81:" + sd.DataFormat.E81);
                    Console.WriteLine("O81:" + sd.DataFormat.O81);
                }
            }
        }

        static void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            Console.WriteLine("Unknown Node:" + e.Name + "\t" + e.Text);
        }

        static void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            System.Xml.XmlAttribute attr = e.Attr;
            Console.WriteLine("Unknown attribute " + attr.Name + "='" + attr.Value + "'");
        }
    }
}
