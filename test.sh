#!/bin/bash
# Builds the program and its tests, then runs the tests under Mono (and Xvfb, for the screens).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo tests/Scanner.Tests/Scanner.Tests.csproj
export MONO_IOMAP=all
# Mono's X input method support can crash a test run in XFilterEvent; the screens need none.
export MONO_WINFORMS_XIM_STYLE=disabled
xvfb-run -a -s "-screen 0 640x480x24" mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/Scanner.Tests/bin/Debug/net48/Scanner.Tests.dll -noshadow -parallel none -xml tests/Scanner.Tests/bin/results.xml </dev/null
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse("tests/Scanner.Tests/bin/results.xml").getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
