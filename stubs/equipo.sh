#!/bin/sh
# Stand-in for a corrector plugged into a serial port: starts a socat pty pair whose program end
# is linked as PORT (default /dev/ttyUSB0, or $EQUIPO_PUERTO) so that the start dialog lists it,
# and runs the device stand-in stubs/equipo.py for MODEL on the other end. Builds the LD_PRELOAD
# shim stubs/ptyshim.c when missing (Mono's SerialPort cannot open a pty without it).
#
#   equipo.sh start MODEL [PORT]   start socat + stand-in, print the LD_PRELOAD to run mono with
#   equipo.sh stop [PORT]          stop both
#   equipo.sh shim                 build the shim when missing and print its path
#   equipo.sh modelos              list the models (e.g. "UCV-117 2.00", ucv117-1.03, cfi103-2.5)
#
# Run files (pids, device end, log) go to $EQUIPO_RUN (default /tmp/equipo).
set -e
DIR=$(cd "$(dirname "$0")" && pwd)
RUN=${EQUIPO_RUN:-/tmp/equipo}

shim() {
    for so in "$DIR/libptyshim.so" "$RUN/libptyshim.so"; do
        [ -f "$so" ] && { echo "$so"; return 0; }
    done
    so="$DIR/libptyshim.so"
    if ! gcc -shared -fPIC -O2 -o "$so" "$DIR/ptyshim.c" -ldl 2>/dev/null; then
        mkdir -p "$RUN"
        so="$RUN/libptyshim.so"
        gcc -shared -fPIC -O2 -o "$so" "$DIR/ptyshim.c" -ldl
    fi
    echo "$so"
}

archivos() {        # $1 = PORT: run file names of that port
    PUERTO=${1:-${EQUIPO_PUERTO:-/dev/ttyUSB0}}
    N="$RUN/$(basename "$PUERTO")"
    DEV="$N.equipo"
}

parar() {
    for p in equipo socat; do
        if [ -f "$N.$p.pid" ]; then
            kill "$(cat "$N.$p.pid")" 2>/dev/null || true
            rm -f "$N.$p.pid"
        fi
    done
    sleep 0.2
    rm -f "$DEV"
    [ -L "$PUERTO" ] && rm -f "$PUERTO"
    return 0
}

case "$1" in
start)
    [ -n "$2" ] || { echo "usage: $0 start MODEL [PORT]" >&2; exit 2; }
    MODELO=$(python3 "$DIR/equipo.py" "$2") || exit 2
    archivos "$3"
    if [ -f "$N.socat.pid" ] && kill -0 "$(cat "$N.socat.pid")" 2>/dev/null; then
        echo "$PUERTO is already served (run: $0 stop $PUERTO)" >&2
        exit 1
    fi
    SO=$(shim)
    mkdir -p "$RUN" "$(dirname "$PUERTO")"
    rm -f "$DEV"
    socat pty,raw,echo=0,link="$PUERTO" pty,raw,echo=0,link="$DEV" </dev/null >/dev/null 2>"$N.socat.log" &
    echo $! >"$N.socat.pid"
    i=0
    until [ -e "$PUERTO" ] && [ -e "$DEV" ]; do
        i=$((i + 1))
        [ $i -le 50 ] || { echo "socat did not start, see $N.socat.log" >&2; parar; exit 1; }
        sleep 0.1
    done
    python3 -u "$DIR/equipo.py" "$2" "$DEV" </dev/null >"$N.log" 2>&1 &
    echo $! >"$N.equipo.pid"
    sleep 0.3
    kill -0 "$(cat "$N.equipo.pid")" 2>/dev/null || { cat "$N.log" >&2; parar; exit 1; }
    echo "$MODELO on $PUERTO (device end $DEV, log $N.log)"
    echo "LD_PRELOAD=$SO"
    ;;
stop)
    archivos "$2"
    parar
    echo "stopped $PUERTO"
    ;;
shim)
    shim
    ;;
modelos)
    python3 "$DIR/equipo.py" --modelos
    ;;
*)
    sed -n '2,12p' "$0" | sed 's/^# \{0,1\}//' >&2
    exit 2
    ;;
esac
