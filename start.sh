#!/bin/bash
# Starts the program as a person uses it: builds what is needed, starts the ScannerService and
# Tornerel stand-in on 127.0.0.1:18080, then the scanner (under Xvfb when no display is set).
# Each line typed in this terminal is a barcode read by the stand-in reader.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo Scanner/Scanner.csproj
dotnet build -v q -nologo stubs/ScannerServiceHost/ScannerServiceHost.csproj

mono stubs/ScannerServiceHost/bin/Debug/net48/ScannerServiceHost.exe 18080 > stubs/ScannerServiceHost/bin/ScannerServiceHost.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for i in $(seq 50); do grep -q "Sample barcodes" stubs/ScannerServiceHost/bin/ScannerServiceHost.log && break; sleep 0.2; done
cat stubs/ScannerServiceHost/bin/ScannerServiceHost.log

export MONO_IOMAP=all
run=(mono Scanner/bin/Debug/net48/LorleTec.Obnevio.AccessControl.Scanner.exe)
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a -s "-screen 0 640x480x24" "${run[@]}"); fi
"${run[@]}"
