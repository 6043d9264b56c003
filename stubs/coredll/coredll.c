/* Stand-in for the Windows Mobile device's Coredll.dll power functions, built with gcc into
 * libCoredll.so, the name Mono loads for "Coredll.dll". A desktop has no device power to manage:
 * requirements are handed out as handles and released, the rest does nothing. */
static int next_handle = 0;
static int held = 0;

int SetPowerRequirement(const void *device, int state, int flags, const void *name, unsigned long long reserved)
{
    held++;
    return ++next_handle;
}

int ReleasePowerRequirement(int handle)
{
    if (handle <= 0 || handle > next_handle || held == 0)
        return 87; /* ERROR_INVALID_PARAMETER */
    held--;
    return 0;
}

void SystemIdleTimerReset(void)
{
}

int SetSystemPowerState(const void *state, int power_state, int flags)
{
    return 0;
}
