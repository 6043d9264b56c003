#!/bin/bash
# Builds every part and runs the tests under Mono and Xvfb; ends with 'N passed, N failed'.
set -e
cd "$(dirname "$0")"
dotnet build iLap.slnx -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
gcc -shared -fPIC -o tests/bin/Debug/net48/libCoredll.so stubs/coredll/coredll.c
rm -f tests/bin/results.xml
set +e
# A home of its own keeps the program's settings (Mono's registry, HKEY_LOCAL_MACHINE included),
# temporary files and application data apart from the user's; it is removed afterwards.
home=$(mktemp -d)
HOME=$home MONO_REGISTRY_PATH=$home/registry TMPDIR=$home XDG_CONFIG_HOME=$home/.config MONO_IOMAP=all \
  xvfb-run -a mono "$runner" tests/bin/Debug/net48/iLap.Tests.dll -noappdomain -parallel none -xml tests/bin/results.xml
code=$?
rm -rf "$home"
set -e
[ -f tests/bin/results.xml ] || { echo "0 passed, 1 failed"; exit 1; }
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/bin/results.xml").getroot().find("assembly")
print("%s passed, %s failed, %s skipped" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors")), a.get("skipped")))
PY
exit $code
