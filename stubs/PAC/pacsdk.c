/* Stand-in for the controller's native PACSDK.dll: only the calls that the plug-in windows make
   directly (the power-on output setting of a slot module), kept in memory so a write reads back.
   Built by stubs/start.sh as app/libPACSDK.so. */
static short powerOn[32];

int pac_SetModulePowerOnEnStatus(int slot, short enStatus)
{
    if (slot < 0 || slot >= 32) return 0;
    powerOn[slot] = enStatus;
    return 1;
}

int pac_GetModulePowerOnEnStatus(int slot, short *enStatus)
{
    if (slot < 0 || slot >= 32) return 0;
    *enStatus = powerOn[slot];
    return 1;
}
