/* Stand-in for the Windows Mobile device's Coredll.dll power functions, built with gcc into
 * libCoredll.so, the name Mono loads for "Coredll.dll". A desktop has no device power to manage:
 * requirements are handed out as handles, the rest does nothing. */
static int next_handle = 0;

int SetPowerRequirement(const void *device, int state, int flags, const void *name, unsigned long long reserved)
{
    return ++next_handle;
}

int ReleasePowerRequirement(int handle)
{
    return 0;
}

void SystemIdleTimerReset(void)
{
}
