#!/bin/sh
# Launcher of the client screen stand-in: the console starts this file (under the client's file
# name) and it starts the stand-in's apphost, which carries the client's process name. The apphost
# runs in the background, not as the console's own child, so that Mono names it by its file.
"$(dirname "$(readlink -f "$0")")/ClientScreen/#3768" "$@" &
