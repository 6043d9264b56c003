#!/bin/bash
# Starts the program as a user does: builds it (incrementally), builds the Coredll stand-in, seeds
# the device registry, writes today's GPS recording and runs iLap.exe under Mono, on the current
# display or, when there is none, under xvfb-run.
set -e
cd "$(dirname "$0")"
out=iLap/bin/Debug/net48
dotnet build iLap.slnx -nologo -v q
gcc -shared -fPIC -o $out/libCoredll.so stubs/coredll/coredll.c
# The device's suspend timeouts (seconds) that PowerManagement reads.
csharp -e 'foreach (string name in new[] { "BattSuspendTimeout", "ACSuspendTimeout" }) Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", name, name == "ACSuspendTimeout" ? 0 : 180, Microsoft.Win32.RegistryValueKind.DWord);'
python3 stubs/gps/make_recording.py "$PWD/gps-recording.nmea" 6 > /dev/null
echo "GPS recording: $PWD/gps-recording.nmea (Settings > GPS, Port)"
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  exec mono $out/iLap.exe
else
  exec xvfb-run -a mono $out/iLap.exe
fi
