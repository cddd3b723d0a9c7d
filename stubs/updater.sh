#!/bin/sh
# Stand-in for the separate updater program, which is not part of this one: it only records that it
# ran, in updater-runs.txt beside itself. UpdaterSettings.xml under CommonApplicationData\Auto Updater
# (/usr/share/Auto Updater under Mono) points the program at it.
echo "$(date '+%F %T') updater ran $*" >> "$(dirname "$0")/updater-runs.txt"
