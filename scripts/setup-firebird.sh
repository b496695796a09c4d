#!/usr/bin/env bash
# Prepares embedded Firebird 3 from Debian's packages and makes the client library loadable under
# the name FirebirdClient uses for embedded mode (ServerType=1 loads "fbembed").
set -euo pipefail
pkgs="firebird3.0-server-core libfbclient2 firebird3.0-utils"
if ! dpkg -s $pkgs >/dev/null 2>&1; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq $pkgs >/dev/null
fi
libdir=$(dirname "$(dpkg -L libfbclient2 | grep "^/usr/lib/[^/]*/libfbclient.so.2$")")
if [ ! -e "$libdir/libfbembed.so" ]; then
    ln -s libfbclient.so.2 "$libdir/libfbembed.so"
    ldconfig
fi
