#!/usr/bin/env bash
# Builds the sample add-on into a fresh add-ons folder, starts the local web API on a free loopback
# port with stubs/WidgetsApi/data, runs the example on a fresh data folder with the settings
# pointing at them, and stops the server.
set -euo pipefail
cd "$(dirname "$0")/.."
export WIDGETS_DATA_PATH=$(mktemp -d)
export WIDGETS_ADDONS_PATH=$WIDGETS_DATA_PATH/AddOns
dotnet build stubs/SampleAddOn -v q -nologo > /dev/null
mkdir -p "$WIDGETS_ADDONS_PATH/SampleAddOn"
cp stubs/SampleAddOn/bin/Debug/netstandard2.0/SampleAddOn.dll "$WIDGETS_ADDONS_PATH/SampleAddOn/"
dotnet build stubs/WidgetsApi -v q -nologo > /dev/null
dotnet build example -v q -nologo > /dev/null
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
dotnet stubs/WidgetsApi/bin/Debug/net10.0/WidgetsApi.dll "$port" stubs/WidgetsApi/data &
server=$!
trap 'kill $server' EXIT
until curl -s "http://127.0.0.1:$port/" > /dev/null; do sleep 0.2; done
export WIDGETS_API_URL=http://127.0.0.1:$port WIDGETS_SETTINGS_API_URL=http://127.0.0.1:$port WIDGETS_AZURE_URL=http://127.0.0.1:$port
dotnet run --project example --no-build
