#!/usr/bin/env bash
# Stand-in for the serial barcode scanner: a pty pair. The plugin opens PORT; what is written to PORT-in
# reaches it as the scanner would send it. Usage: bash stubs/scanner/scanner.sh /tmp/scanner
exec socat pty,raw,echo=0,link="$1" pty,raw,echo=0,link="$1-in"
