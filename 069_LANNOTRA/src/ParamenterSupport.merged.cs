// ParamenterSupport: the members that only ParamenterSupport.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class ParamenterSupport
    {

        public static void LoadSupportTypeCode(ref CIO io)
        {
            switch (io.module.ID)
            {
                case "2004":
                case "7004":
                case "87004":
                case "M2004":
                case "7004PTO":
                case "DDC6026":
                case "M-6026U-32":
                case "7080":
                case "7080B":
                case "7080BD":
                case "7080D":
                case "87082":
                case "7083":
                case "7083B":
                case "7083BD":
                case "7083D":
                case "7084":
                case "87084":
                case "XV484":
                    break;
                case "8018-16":
                case "8018":
                case "9018-16":
                case "9018":
                    io.hasChannelTypeCode = true;
                    io.totalSupportAITypeCode = 12;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 14; x < 26; x++)
                    {
                        io.supportAITypeCode[x- 14] = (byte)x;
                    }
                    break;
                case "7018Z":
                case "87018Z":
                case "87018P":
                case "87018PW":
                case "Z2018":
                case "ZT-2018":
                case "97018":
                case "97018Z":
                    io.hasChannelTypeCode = true;
                    if (io.module.hVersion >= 45575 || io.module.ID == "ZT-2018" ||io.module.hVersion == 0)
                    {
                        io.totalSupportAITypeCode = 21;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 26; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 19;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 25; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                case "7019":
                case "7019R":
                case "7019Z":
                case "87019":
                case "87019P":
                case "87019R":
                case "87019Z":
                case "97019":
                    io.hasChannelTypeCode = true;
                    if (io.module.hVersion >= 45575 || io.module.hVersion == 0)
                    {
                        io.totalSupportAITypeCode = 27;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 26; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 25;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 8; x <= 25; x++)
                        {
                            io.supportAITypeCode[x - 1] = (byte)x;
                        }
                    }
                    break;
                case "7011":
                case "7011D":
                case "7011P":
                case "7011PD":
                    io.hasChannelTypeCode = false;
                    if (io.module.ID.IndexOf("7011P") >= 0)
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 24; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                case "701816K":
                    io.totalSupportAITypeCode = 1;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 15;
                    break;
                case "7018R":
                    if (io.supportedProtocol > 0 && (io.module.hVersion >= 46085 || io.isOffline))
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        io.supportAITypeCode[17] = 26;
                    }
                    else if (io.module.hVersion >= 45829 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        io.supportAITypeCode[17] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                case "7018P":
                    if (io.module.hVersion >= 45829 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 20;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 24; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        io.supportAITypeCode[19] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 24; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                case "201816":
                case "601816":
                case "7018":
                case "701816":
                case "7018BL":
                case "87018":
                case "87018R":
                    if (io.module.hVersion >= 45829 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        io.supportAITypeCode[17] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                case "USB-2018H-16":
                case "USB-2018H":
                case "USB-4018H-16":
                case "USB-4018H":
                    io.totalSupportAITypeCode = 12;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 14; x <= 25; x++)
                    {
                        io.supportAITypeCode[x- 14] = (byte)x;
                    }
                    break;
                case "7H17":
                case "87H17":
                case "I-87H17W":
                    io.totalSupportAITypeCode = 1;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    break;
                case "7002":
                case "2002":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                case "7017Z":
                case "97017Z":
                case "87017D":
                case "7017D":
                case "87017Z":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7]=26;
                    break;
                case "7003":
                case "87003":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7]=26;
                    break;
                case "7012":
                case "7012D":
                case "7012F":
                case "7012FD":
                    io.totalSupportAITypeCode = 6;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 8; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 8] = (byte)x;
                    }
                    break;
                case "7017":
                    if (io.module.hVersion >= 62208 && io.module.hVersion < 62464)
                    {
                        io.totalSupportAITypeCode = 9;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                        io.supportAITypeCode[8] = 29;
                    }
                    else if (io.module.hVersion >= 45570)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7]=26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                case "87017R":
                    if (io.module.hVersion >= 62208 && io.module.hVersion < 62464)
                    {
                        io.totalSupportAITypeCode = 9;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                        io.supportAITypeCode[8] = 29;
                    }
                    else if (io.module.hVersion >= 62464)
                    {
                        io.totalSupportAITypeCode = 1;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = (byte)29;
                    }
                    else if (io.module.hVersion < 61440 && io.module.hVersion >= 45570)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                case "87017":
                case "7017F":
                    if (io.module.hVersion >= 45570)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                case "7017mC16":
                    io.totalSupportAITypeCode = 3;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    io.supportAITypeCode[1] = 13;
                    io.supportAITypeCode[2] = 26;
                    break;
                case "7017R":
                    if (io.module.hVersion >= 45833 || io.isOffline)
                    {
                        io.hasModuleToChTypeCode = true;
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                    }
                    else if (io.module.hVersion >= 45570)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7]=26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                case "87017RM":
                case "87017RMS":
                case "7017RM":
                case "7017RMS":
                    io.hasModuleToChTypeCode = true;
                    io.totalSupportAITypeCode = 5;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 8; x <= 12; x++)
                    {
                        io.supportAITypeCode[x - 8] = (byte)x;
                    }
                    break;
                case "87017A5":
                case "7017A5":
                    io.totalSupportAITypeCode = 2;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 27;
                    io.supportAITypeCode[1] = 28;
                    break;
                case "87017E5":
                case "87017ML":
                    if (io.module.hVersion >= 45320 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 2;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 8;
                        io.supportAITypeCode[1] = 27;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 2;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 27;
                        io.supportAITypeCode[1] = 28;
                    }
                    break;
                case "7017RC":
                case "87017RC":
                case "7017FC":
                case "7017C":
                    if (io.module.hVersion >= 45570 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 3;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 7;
                        io.supportAITypeCode[1] = 13;
                        io.supportAITypeCode[2] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 1;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 13;
                    }
                    break;
                case "M2017":
                    io.totalSupportAITypeCode = 9;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7] = 26;
                    io.supportAITypeCode[8] = 29;
                    break;
                case "tAD2":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 5;
                    io.supportAITypeCode[1] = 7;
                    io.supportAITypeCode[2] = 8;
                    io.supportAITypeCode[3] = 9;
                    io.supportAITypeCode[4] = 10;
                    io.supportAITypeCode[5] = 11;
                    io.supportAITypeCode[6] = 13;
                    io.supportAITypeCode[7] = 26;
                    break;
                case "87002":
                case "tAD4P2C2":
                    io.totalSupportAITypeCode = 9;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 5; x <= 10; x++)
                    {
                        io.supportAITypeCode[x - 5] = (byte)x;
                    }
                    io.supportAITypeCode[6]=13;
                    io.supportAITypeCode[7] = 26;
                    break;
                case "tAD5":
                    io.totalSupportAITypeCode = 4;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 5;
                    io.supportAITypeCode[1] = 8;
                    io.supportAITypeCode[2] = 9;
                    io.supportAITypeCode[3] = 10;
                    break;
                case "tAD8":
                    io.totalSupportAITypeCode = 5;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 5;
                    io.supportAITypeCode[1] = 8;
                    io.supportAITypeCode[2] = 9;
                    io.supportAITypeCode[3] = 10;
                    io.supportAITypeCode[4] = 11;
                    break;
                case "tAD5C":
                case "tAD8C":
                    io.totalSupportAITypeCode = 3;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    io.supportAITypeCode[1] = 13;
                    io.supportAITypeCode[2] = 26;
                    break;
                case "XV303":
                case "XV307":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                case "XV306":
                case "XV308":
                case "XV310":
                    io.totalSupportAITypeCode = 9;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 5; x <= 10; x++)
                    {
                        io.supportAITypeCode[x - 5] = (byte)x;
                    }
                    io.supportAITypeCode[6] = 13;
                    io.supportAITypeCode[7] = 26;
                    if (io.module.ID == "XV310")
                    {
                        io.totalSupportAOTypeCode = 6;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (byte x = 0; x < 6; x++)
                        {
                            io.supportAOTypeCode[x] = x;
                        }
                    }
                    break;
                case "Z2017":
                case "ZT-2017":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x- 7] = (byte)x;
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                case "ZT-2017C":
                case "Z2017C":
                    io.totalSupportAITypeCode = 3;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    io.supportAITypeCode[1] = 13;
                    io.supportAITypeCode[2] = 26;
                    break;
                case "7005":
                case "87005":
                case "tTH8":
                    io.totalSupportAITypeCode = 21;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 12; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x+96);
                    }
                    for (int x = 0; x <= 7; x++)
                    {
                        io.supportAITypeCode[x+13] = (byte)(x +112);
                    }
                    break;
                case "ZT-2005-C1":
                case "ZT-2005-C8":
                    io.totalSupportAITypeCode = 1;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 240;
                    break;
                case "87013":
                    if (io.module.hVersion >= 45317)
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                        io.supportAITypeCode[15] = 130;
                    }
                    else if (io.module.hVersion >= 45315 && io.module.hVersion < 45317)
                    {
                        io.totalSupportAITypeCode = 15;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 11;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                case "7013":
                case "7013D":
                    if (io.module.hVersion >= 45315 && io.module.hVersion < 45317)
                    {
                        io.totalSupportAITypeCode = 15;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                    }
                    else if (io.module.hVersion >= 45317)
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                        io.supportAITypeCode[15] = 130;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 10;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 10; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                case "7013P":
                case "7013PD":
                    io.totalSupportAITypeCode = 16;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x < 11; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 32);
                    }
                    io.supportAITypeCode[11] = 46;
                    io.supportAITypeCode[12] = 47;
                    io.supportAITypeCode[13] = 128;
                    io.supportAITypeCode[14] = 129;
                    io.supportAITypeCode[15] = 130;
                    break;
                case "87015":
                case "87015P":
                case "97015":
                case "7015":
                case "7015P":
                    if (io.module.hVersion >= 45577 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 22;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 16; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[16] = 128;
                        io.supportAITypeCode[17] = 129;
                        io.supportAITypeCode[18] = 130;
                        io.supportAITypeCode[19] = 131;
                        io.supportAITypeCode[20] = 132;
                        io.supportAITypeCode[21] = 133;
                    }
                    else if (io.module.hVersion >= 41481 && io.module.hVersion < 45577)
                    {
                        io.totalSupportAITypeCode = 20;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 16; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[16] = 128;
                        io.supportAITypeCode[17] = 129;
                        io.supportAITypeCode[18] = 130;
                        io.supportAITypeCode[19] = 131;
                    }
                    else if (io.module.hVersion >= 41216 && io.module.hVersion < 41481)
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 16; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[16] = 128;
                        io.supportAITypeCode[17] = 129;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 14;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 14; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                case "7033":
                case "7033D":
                    if (io.module.hVersion >= 45315 && io.module.hVersion < 45317)
                    {
                        io.totalSupportAITypeCode = 15;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;

                    }
                    else if (io.module.hVersion >= 45317)
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                        io.supportAITypeCode[15] = 130;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 11;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                case "8015-12":
                case "8015":
                case "9015-12":
                case "9015":
                    io.totalSupportAITypeCode = 24;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 32; x <= 47; x++)
                    {
                        io.supportAITypeCode[x - 32] = (byte)x;
                    }
                    for (int x = 0; x < 8; x++)
                    {
                        io.supportAITypeCode[16 + x] = (byte)(x + 128);
                    }
                    break;
                case "Z2015":
                case "ZT-2015":
                    io.totalSupportAITypeCode = 20;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 32; x <= 47; x++)
                    {
                        io.supportAITypeCode[x - 32] = (byte)x;
                    }
                    io.supportAITypeCode[16] = 128;
                    io.supportAITypeCode[17] = 129;
                    io.supportAITypeCode[18] = 130;
                    io.supportAITypeCode[19] = 131;
                    break;
                case "7014":
                case "7014D":
                    io.totalSupportAITypeCode = 6;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 8; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 8] = (byte)x;
                    }
                    break;
                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":
                    if (io.module.hVersion >= 45320)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 7;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                    }
                    break;
                case "87016":
                    io.totalSupportAITypeCode = 7;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x < 7; x++)
                    {
                        io.supportAITypeCode[x] = (byte)x;
                    }
                    break;
                case "7021":
                case "7021P":
                    io.totalSupportAOTypeCode = 3;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 3; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    break;
                case "7021A":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    break;
                case "7022":
                    if (io.module.hVersion >= 45314 || io.isOffline)
                    {
                        io.totalSupportAOTypeCode = 4;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                        io.supportAOTypeCode[3] = 4;
                    }
                    else
                    {
                        io.totalSupportAOTypeCode = 3;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                    }
                    break;
                case "7022A":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                case "87022":
                case "87026":
                    io.totalSupportAOTypeCode = 3;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 3; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                case "7024":
                case "7024L":
                case "7024R":
                case "87024":
                case "87024D":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    break;
                case "Z2024":
                case "ZT-2024":
                case "FR2024":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                case "7024U":
                case "7024UD":
                case "87024U":
                case "97024U":
                case "97028U":
                case "87028U":
                case "97028":
                case "97024":
                case "7028":
                case "7028D":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                case "87024C":
                case "87028C":
                case "87028CD":
                    io.totalSupportAOTypeCode = 2;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 2; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                case "87028V":
                    io.totalSupportAOTypeCode = 1;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    io.supportAOTypeCode[0] = 2;
                    break;
                case "87028V2":
                    io.totalSupportAOTypeCode = 1;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    io.supportAOTypeCode[0] = 6;
                    break;
                case "M2224CI":
                case "M2228CI":
                case "M2224CIS":
                case "M2228CIS":
                    io.totalSupportAOTypeCode = 4;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 3; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    io.supportAOTypeCode[3] = 4;
                    break;
                case "7026":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 6; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 7);
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                case "87026P":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 6; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 7);
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                case "Z2026":
                case "ZT-2026":
                    io.totalSupportAOTypeCode = 4;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 2; x < 6; x++)
                    {
                        io.supportAOTypeCode[x-2] = (byte)x;
                    }
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 6; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 7);
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                case "tDA1P1R1":
                case "LC221":
                case "LC223":
                    if (io.module.hVersion >= 41221)
                    {
                        io.totalSupportAOTypeCode = 5;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                        io.supportAOTypeCode[3] = 4;
                        io.supportAOTypeCode[4] = 7;
                    }
                    else
                    {
                        io.totalSupportAOTypeCode = 4;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                        io.supportAOTypeCode[3] = 4;
                    }
                    break;
                default:
                    break;
            }
        }

    }
}
