#!/usr/bin/env bash
# Builds the library and runs all the tests (under Xvfb, for the message boxes).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/CurrentZALMEZOConnectorClientLibrary.csproj
xvfb-run -a dotnet test tests/ConnectorTests/ConnectorTests.csproj
