#!/usr/bin/env bash
# Stand-in for a printer: CUPS with a CUPS-PDF queue, which prints into ~/PDF.
# Starts cupsd when it is not running, and makes a PDF queue the default when there is none.
lpstat -r 2>/dev/null | grep -q "is running" || { cupsd; sleep 1; }
lpstat -d 2>/dev/null | grep -q "default destination:" || {
    lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
    lpoptions -d PDF >/dev/null
}
