#!/usr/bin/env bash
# Starts the example on a fresh data folder, with the web API settings pointed at this machine.
set -euo pipefail
cd "$(dirname "$0")/.."
export WIDGETS_DATA_PATH=$(mktemp -d)
export WIDGETS_API_URL=http://127.0.0.1:9 WIDGETS_SETTINGS_API_URL=http://127.0.0.1:9 WIDGETS_AZURE_URL=http://127.0.0.1:9
dotnet run --project example
