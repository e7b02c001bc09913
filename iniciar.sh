#!/usr/bin/env bash
# Compila y arranca la app en el dispositivo headless (stubs/Dispositivo), con los stand-ins del
# servicio del catálogo y del servidor de correo en 127.0.0.1; al salir de la app se detienen.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Catalogo.slnx -nologo -v q -clp:"NoSummary;ErrorsOnly" >&2
bin=bin/Debug/net10.0
puerto=${CATALOGO_PUERTO:-5080}
certificado=$(mktemp --suffix=.pem)
espera() { for _ in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return; sleep 0.1; done; }
dotnet stubs/CatalogoServicio/$bin/CatalogoServicio.dll --urls "http://127.0.0.1:$puerto" >/dev/null &
servicio=$!
dotnet stubs/CorreoServidor/$bin/CorreoServidor.dll --host localhost --certificado "$certificado" &
correo=$!
trap 'kill $servicio $correo 2>/dev/null; rm -f "$certificado"' EXIT
espera "$puerto"
espera 25
CATALOGO_REST_URL="http://127.0.0.1:$puerto/api" CATALOGO_SMTP_HOST=localhost SSL_CERT_FILE="$certificado" \
  dotnet stubs/Dispositivo/$bin/Dispositivo.dll
