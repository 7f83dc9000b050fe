#!/bin/sh
# Launcher of the client screen stand-in: the console starts this file (under the client's file
# name) and it starts the stand-in's apphost, which carries the client's process name. The apphost
# is this script's child, not the console's, so that Mono names it by its file; the script waits
# for it, so a killed apphost is reaped at once and leaves no process of the client's name behind.
"$(dirname "$(readlink -f "$0")")/ClientScreen/#3768" "$@"
