#!/usr/bin/env bash
# Starts IxneVan against the CompanyTec controller stand-in (stubs/CbcController) on 127.0.0.1:2001.
# Builds what changed. The working folder run/ gets config/CONFIG.QSQ and config/SENHA.QSQ only when
# they are missing there, so edits made with F8 are kept. A |COM|n| line in run/CONFIG.QSQ links
# the pseudo-terminal run/COMn to the stand-in with socat (serial variant). Needs a display
# (xvfb-run -a bash start.sh works too); the stand-in stops when the window closes.
set -u
cd "$(dirname "$0")"
exe=src/IxneVan/bin/Debug/net48/IxneVan.exe
cbc=stubs/CbcController/bin/Debug/net48/CbcController.exe

dotnet build -nologo -v q src/IxneVan/IxneVan.csproj || exit 1
dotnet build -nologo -v q stubs/CbcController/CbcController.csproj || exit 1

mkdir -p run
for f in CONFIG.QSQ SENHA.QSQ; do
    [ -f "run/$f" ] || cp "config/$f" "run/$f"
done

pids=""
rm -f run/CbcController.log
trap 'kill $pids 2>/dev/null' EXIT
trap 'exit 130' INT TERM

mono "$cbc" 2001 > run/CbcController.log 2>&1 &
pids="$!"
until grep -qs 127.0.0.1 run/CbcController.log; do
    kill -0 $pids 2>/dev/null || { cat run/CbcController.log; echo "CbcController did not start (port 2001 in use?)"; exit 1; }
    sleep 0.2
done

com=$(sed -n 's/^|COM|\([^|]*\)|.*/\1/Ip' run/CONFIG.QSQ | head -n 1)
if [ -n "$com" ]; then
    socat pty,link="run/COM$com",raw,echo=0 tcp:127.0.0.1:2001 &
    pids="$pids $!"
    until [ -e "run/COM$com" ]; do
        kill -0 $! 2>/dev/null || { echo "socat did not start"; exit 1; }
        sleep 0.1
    done
fi

(cd run && MONO_IOMAP=all LANG=pt_BR.UTF-8 exec mono "../$exe") &
pids="$pids $!"
wait $!
