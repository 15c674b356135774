/* Stand-in for the controller's native pac_i8017HW.dll (the I-8017/I-9017 analog input modules in
   its slots): only the calls the plug-in windows make. Inputs are the ai=v1,v2,... of the slot's
   pacslot=n row in the device stand-in's modules.ini (DEVICESIM_MODULES); gain/offset and the user
   calibration date are kept in memory, so a write reads back. Built by stubs/start.sh. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static unsigned short gains[32][5];
static short offsets[32][5], dates[32][3];
static const double fullScale[5] = { 10, 5, 2.5, 1.25, 20 };

/* The ch-th value of ai= in the slot's row, 0 when none. */
static double Input(int slot, int ch)
{
    char line[1024], key[16], *p;
    const char *ini = getenv("DEVICESIM_MODULES");
    FILE *f = ini ? fopen(ini, "r") : NULL;
    double v = 0;
    if (!f) return 0;
    snprintf(key, sizeof key, "pacslot=%d", slot);
    while (fgets(line, sizeof line, f))
    {
        if ((p = strchr(line, '#'))) *p = 0;
        if (!strstr(line, key) || !(p = strstr(line, " ai="))) continue;
        for (p += 4; ch > 0 && p; ch--) if ((p = strchr(p, ','))) p++;
        if (p) v = atof(p);
    }
    fclose(f);
    return v;
}

short pac_i8017HW_ReadAI14(short slot, int ch, short gain, short *val)
{
    double raw;
    if (slot < 0 || slot >= 32 || gain < 0 || gain > 4) return -1;
    raw = Input(slot, ch) * 8192 / fullScale[gain];
    *val = (short)(raw > 8191 ? 8191 : raw < -8192 ? -8192 : raw);
    return 0;
}

short pac_i8017HW_ReadGainOffset_Info(short slot, short gain, unsigned short *gainValue, short *offsetValue)
{
    if (slot < 0 || slot >= 32 || gain < 0 || gain > 4) return -1;
    *gainValue = gains[slot][gain];
    *offsetValue = offsets[slot][gain];
    return 0;
}

short pac_i8017HW_SetGainOffset_Info(short slot, short gain, unsigned short gainValue, short offsetValue)
{
    if (slot < 0 || slot >= 32 || gain < 0 || gain > 4) return -1;
    gains[slot][gain] = gainValue;
    offsets[slot][gain] = offsetValue;
    return 0;
}

short pac_i8017HW_SaveUserDate(short slot, short year, short month, short day)
{
    if (slot < 0 || slot >= 32) return -1;
    dates[slot][0] = year; dates[slot][1] = month; dates[slot][2] = day;
    return 0;
}

short pac_i8017HW_LoadUserDate(short slot, short *year, short *month, short *day)
{
    if (slot < 0 || slot >= 32) return -1;
    *year = dates[slot][0]; *month = dates[slot][1]; *day = dates[slot][2];
    return 0;
}
