#!/bin/sh
# Stand-in for the host's help viewer: Mono's Help.ShowHelp runs the program named by
# MONO_HELP_VIEWER with the help file's URL. This one says which file it was asked to open and
# whether that file exists.
file=$(printf '%s' "${1#file://}" | tr '\\' /)
if [ -f "$file" ]; then state="found"; else state="not found"; fi
echo "Help file: $file ($state)"
if command -v xmessage >/dev/null; then xmessage -center "Help file: $file ($state)"; fi
