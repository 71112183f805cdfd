#!/bin/sh
# Builds src/, creates the registry key that an installer makes (where it is absent: no unlock
# code, date format mm/dd/yyyy) and starts the program with its arguments passed on.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
dotnet build "$dir/src" -nologo -v q >&2
key="$HOME/.mono/registry/CurrentUser/software/harborline software/qiftoiif"
if [ ! -e "$key/values.xml" ]; then
	mkdir -p "$key"
	echo '<values><value name="UC" type="string"></value><value name="DF" type="string">mm/dd/yyyy</value></values>' > "$key/values.xml"
fi
MONO_IOMAP=all exec mono "$dir/src/bin/Debug/net48/QIF2IIF.exe" "$@"
