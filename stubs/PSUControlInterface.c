/*
 * Stand-in for the manual PSU control interface library, which cannot be had here. Configured as
 * PSUControlInterface.dll (loaded as libPSUControlInterface.so beside the program).
 *
 * The program installs its prompt callback with the PSU DLL's name (used in error messages). A PSU
 * DLL without remote control (such as the engine stand-in's PSU control) calls RequestPsuState to
 * have the operator switch a DUT's supply: 0 when the operator confirmed, -1 when cancelled, -2 when
 * no callback is installed.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int (*psuState_cb)(int dutIndex, int psuOn);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static psuState_cb callback;
static char *psuDllName;

int InstallPsuStateCallback(const char *dllName, psuState_cb cb)
{
	pthread_mutex_lock(&lock);
	free(psuDllName);
	psuDllName = dllName ? strdup(dllName) : NULL;
	callback = cb;
	pthread_mutex_unlock(&lock);
	return 0;
}

int RequestPsuState(int dutIndex, int psuOn)
{
	pthread_mutex_lock(&lock);
	psuState_cb cb = callback;
	char name[256];
	snprintf(name, sizeof name, "%s", psuDllName ? psuDllName : "PSU control");
	pthread_mutex_unlock(&lock);
	if (!cb) {
		fprintf(stderr, "%s: no manual PSU control callback installed (DUT %d)\n", name, dutIndex);
		return -2;
	}
	if (!cb(dutIndex, psuOn)) {
		fprintf(stderr, "%s: power %s for DUT %d cancelled by the operator\n", name, psuOn ? "on" : "off", dutIndex);
		return -1;
	}
	return 0;
}
