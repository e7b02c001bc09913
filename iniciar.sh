#!/usr/bin/env bash
# Compila y arranca la app en el dispositivo headless (stubs/Dispositivo), con el stand-in del
# servicio del catálogo en 127.0.0.1; al salir de la app se detiene el servicio.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Catalogo.slnx -nologo -v q -clp:"NoSummary;ErrorsOnly" >&2
bin=bin/Debug/net10.0
puerto=${CATALOGO_PUERTO:-5080}
dotnet stubs/CatalogoServicio/$bin/CatalogoServicio.dll --urls "http://127.0.0.1:$puerto" >/dev/null &
servicio=$!
trap 'kill $servicio 2>/dev/null' EXIT
for _ in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$puerto") 2>/dev/null && break; sleep 0.1; done
CATALOGO_REST_URL="http://127.0.0.1:$puerto/api" dotnet stubs/Dispositivo/$bin/Dispositivo.dll
