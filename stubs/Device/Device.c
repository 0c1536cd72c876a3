/*
 * Stand-in for Device.dll, the terminal's native device library: its GSM modem, WLAN radio and
 * battery are the device, which is not on this machine. The build compiles it with gcc into
 * libDevice.so beside the program, where Mono binds DllImport("Device.dll") to it. It exports the
 * functions that Ixvenor/Device.cs declares and reads the device's state from the text file named
 * by DEVICE_STATE (see device.txt) again on each call, so the state can change while a program
 * runs. The network link lives in memory and reads as dropped once its radio's power or signal
 * is gone.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The link types, as Ixvenor.ConnType numbers them. */
enum { GPRS = 0, WLAN = 1 };

typedef struct {
	int gsmPower, gsmSignal, wlanPower, wlanSignal, acLine, battery;
} State;

static int connected = -1;   /* the connected link type, or -1 */

static State read_state(void)
{
	State s = { 0, 99, 0, 0, 0, 0 };
	const char *path = getenv("DEVICE_STATE");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[128], key[32];
	int value;
	if (!f)
		return s;
	while (fgets(line, sizeof line, f))
		if (sscanf(line, " %31[^= ] = %d", key, &value) == 2) {
			if (strcmp(key, "gsm_power") == 0) s.gsmPower = value;
			else if (strcmp(key, "gsm_signal") == 0) s.gsmSignal = value;
			else if (strcmp(key, "wlan_power") == 0) s.wlanPower = value;
			else if (strcmp(key, "wlan_signal") == 0) s.wlanSignal = value;
			else if (strcmp(key, "ac_line") == 0) s.acLine = value;
			else if (strcmp(key, "battery") == 0) s.battery = value;
		}
	fclose(f);
	return s;
}

/* A link of this type can stand while its radio is powered and hears a signal. */
static int can_link(const State *s, int type)
{
	if (type == GPRS)
		return s->gsmPower == 1 && s->gsmSignal != 99 && s->gsmSignal != 0;
	return type == WLAN && s->wlanPower == 1 && s->wlanSignal != 0;
}

int GetGsmPowerStatus(void) { return read_state().gsmPower; }
int GetGsmSignalStrength(void) { return read_state().gsmSignal; }
int GetWlanPowerStatus(void) { return read_state().wlanPower; }
int GetWlanSignalStrength(void) { return read_state().wlanSignal; }

/* Drops any link, then brings up one of the type asked for: 0 on success, -1 if it can't. */
int ConnectNetwork(int type)
{
	State s = read_state();
	connected = can_link(&s, type) ? type : -1;
	return connected == type ? 0 : -1;
}

int DisconnectNetwork(void)
{
	connected = -1;
	return 0;
}

int GetNetworkConnection(void)
{
	State s = read_state();
	if (connected != -1 && !can_link(&s, connected))
		connected = -1;
	return connected;
}

int GetPowerStatus(int *acLineStatus, int *batteryLifePercent)
{
	State s = read_state();
	*acLineStatus = s.acLine;
	*batteryLifePercent = s.battery;
	return 0;
}
