#!/usr/bin/env bash
# Builds the library, starts the stand-in of the ZALMEZO services and runs all the tests
# (under Xvfb, for the message boxes); stops the stand-in afterwards.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/CurrentZALMEZOConnectorClientLibrary.csproj
dotnet build example/Example.csproj -o example/bin/out
stubs/start.sh
trap 'kill "$(cat stubs/standin.pid)"' EXIT
xvfb-run -a dotnet test tests/ConnectorTests/ConnectorTests.csproj
