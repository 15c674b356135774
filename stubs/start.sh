#!/bin/bash
# Stand-in for the serial hardware: starts simulated I/O modules on a pty pair per COM port (and
# optional TCP ports) and runs a program against them under Xvfb. Test-only; no real module needed.
#
# usage: stubs/start.sh [--tcp PORT]... [--verbose] [--] [command args...]
#   e.g. stubs/start.sh mono DCON_Utility.exe        (runs from app/, then stops everything)
#        stubs/start.sh --tcp 10007                  (no command: keeps the simulator running until killed)
# environment:
#   SIM_PORTS="0 7 9"  COM port numbers (COM0: the backplane of the controller's slots) to create (app/COMn for SerialPort.Open, /dev/ttyS\COMn for GetPortNames)
#   SIM_ANY_BAUD=1     modules answer at any baud (default: only at their configured baud code, read
#                      back from the program's end of the pty once a program has set a rate)
#   SIM_INI=path       module table (default stubs/DeviceSim/modules.ini)
#   SIM_LOG=path       simulator log (default app/DeviceSim.log; --verbose logs every request)
set -u
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
ROOT="$(dirname "$STUBS")"
APP="$ROOT/app"
PORTS="${SIM_PORTS:-0 7 9}"
INI="$(readlink -f "${SIM_INI:-$STUBS/DeviceSim/modules.ini}")"
LOG="${SIM_LOG:-$APP/DeviceSim.log}"
SHIM="$APP/ptyshim.so"
PACSDK="$APP/libPACSDK.so"

SIM_ARGS=()
while [ $# -gt 0 ]; do
    case "$1" in
        --tcp) SIM_ARGS+=(--tcp "$2"); shift 2 ;;
        --verbose|-v) SIM_ARGS+=(--verbose); shift ;;
        --) shift; break ;;
        *) break ;;
    esac
done

mkdir -p "$APP"
RUN="$(mktemp -d /tmp/devicesim.XXXXXX)"
PIDS=()
LINKS=()

cleanup() {
    trap - EXIT INT TERM
    local p
    for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null; done
    for p in "${PIDS[@]}"; do wait "$p" 2>/dev/null; done
    for p in "${LINKS[@]}"; do rm -f -- "$p"; done
    rm -rf -- "$RUN"
}
trap cleanup EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

die() { echo "start.sh: $*" >&2; exit 1; }

# 1. The modem-line shim (a pty has no DTR/RTS; Mono's SerialPort.Open asks for them).
if [ ! -f "$SHIM" ] || [ "$STUBS/ptyshim/ptyshim.c" -nt "$SHIM" ]; then
    gcc -shared -fPIC -O2 -o "$SHIM" "$STUBS/ptyshim/ptyshim.c" -ldl || die "cannot build $SHIM"
fi

# The controller's native PACSDK (DllImport "PACSDK.dll"), found by Mono as libPACSDK.so on LD_LIBRARY_PATH.
if [ ! -f "$PACSDK" ] || [ "$STUBS/PAC/pacsdk.c" -nt "$PACSDK" ]; then
    gcc -shared -fPIC -O2 -o "$PACSDK" "$STUBS/PAC/pacsdk.c" || die "cannot build $PACSDK"
fi
# Its analog input library (DllImport "pac_i8017HW.dll"), likewise.
I8017="$APP/libpac_i8017HW.so"
if [ ! -f "$I8017" ] || [ "$STUBS/PAC/pac_i8017hw.c" -nt "$I8017" ]; then
    gcc -shared -fPIC -O2 -o "$I8017" "$STUBS/PAC/pac_i8017hw.c" || die "cannot build $I8017"
fi

# 2. The simulator.
SIM_EXE="$APP/DeviceSim.exe"
if [ ! -f "$SIM_EXE" ] || [ -n "$(find "$STUBS/DeviceSim" -name '*.cs' -newer "$SIM_EXE" -print -quit)" ]; then
    (cd "$STUBS/DeviceSim" && dotnet build -nologo -v q >"$RUN/build.log" 2>&1) || { cat "$RUN/build.log" >&2; die "DeviceSim build failed"; }
fi

# 3. One socat pty pair per COM port: app/COMn (program end) <-> $RUN/devn (device end).
for n in $PORTS; do
    prog="$APP/COM$n"; dev="$RUN/dev$n"
    rm -f -- "$prog"
    socat pty,link="$prog",raw,echo=0 pty,link="$dev",raw,echo=0 2>>"$RUN/socat$n.log" &
    PIDS+=($!)
    LINKS+=("$prog")
    for _ in $(seq 50); do [ -e "$prog" ] && [ -e "$dev" ] && break; sleep 0.1; done
    [ -e "$prog" ] || die "socat did not create $prog"
    # GetPortNames lists /dev/ttyS*; the program keeps the text after the last backslash.
    winlink="/dev/ttyS\\COM$n"
    if ln -sfn "$(readlink -f "$prog")" "$winlink" 2>/dev/null; then
        LINKS+=("$winlink")
    else
        echo "start.sh: cannot create $winlink (not root?); COM$n will not be listed by GetPortNames" >&2
    fi
    SIM_ARGS+=(--pty "$dev")
    [ "${SIM_ANY_BAUD:-0}" = "1" ] || SIM_ARGS+=(--watch "$prog")
done

# 4. Start the simulator and wait until it is ready.
: >"$LOG"
mono "$SIM_EXE" --ini "$INI" "${SIM_ARGS[@]}" 2>>"$LOG" &
SIM_PID=$!
PIDS+=($SIM_PID)
for _ in $(seq 100); do grep -q "DeviceSim: ready" "$LOG" 2>/dev/null && break; kill -0 $SIM_PID 2>/dev/null || break; sleep 0.1; done
grep -q "DeviceSim: ready" "$LOG" || { cat "$LOG" >&2; die "DeviceSim did not start"; }
echo "start.sh: simulator up (ports: $PORTS; log: $LOG)" >&2

# 5. No command: keep the simulator running for tests until killed.
if [ $# -eq 0 ]; then
    for n in $PORTS; do echo "start.sh: COM$n = $APP/COM$n -> $(readlink -f "$APP/COM$n")" >&2; done
    echo "start.sh: LD_PRELOAD=$SHIM for programs that use SerialPort; Ctrl-C or kill $$ to stop" >&2
    wait $SIM_PID
    exit $?
fi

# 6. Run the command under X (own Xvfb on a free display when DISPLAY is unset).
if [ -z "${DISPLAY:-}" ]; then
    d=99
    while [ -e "/tmp/.X11-unix/X$d" ] || [ -e "/tmp/.X$d-lock" ]; do d=$((d + 1)); done
    Xvfb ":$d" -screen 0 1280x1024x24 -nolisten tcp >"$RUN/xvfb.log" 2>&1 &
    PIDS+=($!)
    for _ in $(seq 300); do [ -e "/tmp/.X11-unix/X$d" ] && break; sleep 0.1; done
    [ -e "/tmp/.X11-unix/X$d" ] || die "Xvfb :$d did not start"
    export DISPLAY=":$d"
    # A window manager, which activates a shown window as a desktop does (the plug-in windows
    # start reading their module when activated).
    openbox --startup "touch $RUN/wm.up" >"$RUN/wm.log" 2>&1 &
    PIDS+=($!)
    for _ in $(seq 300); do [ -e "$RUN/wm.up" ] && break; sleep 0.1; done
    [ -e "$RUN/wm.up" ] || die "openbox did not start on :$d"
fi

# The command runs in the background (stdin kept) so a TERM/INT to this script still cleans up.
cd "$APP"
DEVICESIM_MODULES="$INI" LD_LIBRARY_PATH="$APP${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" LD_PRELOAD="$SHIM${LD_PRELOAD:+:$LD_PRELOAD}" MONO_IOMAP=all "$@" <&0 &
CMD_PID=$!
PIDS=("$CMD_PID" "${PIDS[@]}")
wait "$CMD_PID"
rc=$?
exit $rc
