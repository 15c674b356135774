namespace LANNOTRA
{
    /// <summary>
    /// The GPS-721 commands that part 048's window calls (no copy of them is left): position
    /// $AAG, date $AAGD, date update $AAGU, mode ~AAM/~AAMn (the offline list's GPS_MODE, 7EM021F)
    /// and satellite system ~AAS/~AASn. Each returns 0 or the error of Protocol.Dcon.
    /// </summary>
    public static partial class Protocol
    {
        /// <summary>$AAG answers !AA UTC,N|S,latitude,E|W,longitude,fix,satellites (NMEA fields).</summary>
        public static short Get_GPS_Data(CIO io, ref CmdDebug p, ref string utc, ref string ns, ref string lat, ref string ew, ref string lng, ref string fix, ref short sats)
        {
            string rec = string.Empty;
            p.cmdName = "GPS_DATA";
            short ret = DconData(io, ref p, string.Format("${0:X2}G", io.netAddress), ref rec);
            string[] f = rec.Split(',');
            if (ret != 0) return ret;
            if (f.Length < 7) return 12;
            utc = f[0]; ns = f[1]; lat = f[2]; ew = f[3]; lng = f[4]; fix = f[5];
            return short.TryParse(f[6], out sats) ? (short)0 : (short)12;
        }

        public static short Get_GPS_Date(CIO io, ref CmdDebug p, ref string date)
        {
            p.cmdName = "GPS_DATE";
            return DconData(io, ref p, string.Format("${0:X2}GD", io.netAddress), ref date);
        }

        public static short UpdateGPSDate(CIO io, ref CmdDebug p)
        {
            string rec = string.Empty;
            p.cmdName = "UPDATE_GPS_DATE";
            return DconData(io, ref p, string.Format("${0:X2}GU", io.netAddress), ref rec);
        }

        /// <summary>0 communication (DCON), 1 GPS output, 2 RS-485.</summary>
        public static short Get_GPS_Mode(CIO io, ref CmdDebug p, ref short mode)
        {
            return GpsGet(io, ref p, "GPS_MODE", 'M', ref mode);
        }

        public static short Set_GPS_Mode(CIO io, ref CmdDebug p, short mode)
        {
            string rec = string.Empty;
            p.cmdName = "GPS_MODE";
            return DconData(io, ref p, string.Format("~{0:X2}M{1}", io.netAddress, mode), ref rec);
        }

        /// <summary>0 GPS, 1 GLONASS.</summary>
        public static short Get_GPS_System(CIO io, ref CmdDebug p, ref short system)
        {
            return GpsGet(io, ref p, "GPS_SYSTEM", 'S', ref system);
        }

        public static short Set_GPS_System(CIO io, ref CmdDebug p, short system)
        {
            string rec = string.Empty;
            p.cmdName = "GPS_SYSTEM";
            return DconData(io, ref p, string.Format("~{0:X2}S{1}", io.netAddress, system), ref rec);
        }

        private static short GpsGet(CIO io, ref CmdDebug p, string name, char c, ref short value)
        {
            string rec = string.Empty;
            p.cmdName = name;
            short ret = DconData(io, ref p, string.Format("~{0:X2}{1}", io.netAddress, c), ref rec);
            if (ret != 0) return ret;
            return short.TryParse(rec, out value) ? (short)0 : (short)12;
        }
    }
}
