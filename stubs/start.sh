#!/bin/bash
# Starts the app as a new user would: the home-cloud and device stand-ins on loopback, then the phone
# stand-in with the app, pointing DRADARA_SERVER and DRADARA_DEVICE at them.
# Arguments: the Wi-Fi networks in range of the phone (the first is the one it is on).
# DRADARA_DEVICES: the devices waiting in setup mode, each Type:registered(yes|no):Ssid1,Ssid2
set -e
cd "$(dirname "$0")/.."
[ $# -gt 0 ] || set -- Home TALLEVIO-HOTSPOT TALLEVIO-HOTSPOT Neighbour
dotnet build DradaRa.slnx -v q -nologo -clp:ErrorsOnly
export DRADARA_SERVER=http://127.0.0.1:5080 DRADARA_DEVICE=http://127.0.0.1:5081
dotnet stubs/HomeCloud/bin/Debug/net10.0/HomeCloud.dll 5080 stubs/HomeCloud/accounts.txt &
dotnet stubs/Device/bin/Debug/net10.0/Device.dll 5081 ${DRADARA_DEVICES:-Power:no:Home,Neighbour Sensor:no:Home} &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
sleep 1
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll "$@"
