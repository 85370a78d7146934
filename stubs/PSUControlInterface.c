/*
 * Stand-in for the manual PSU control interface library, which cannot be had here. Configured as
 * PSUControlInterface.dll (loaded as libPSUControlInterface.so beside the program).
 *
 * The program installs its prompt callback with the PSU DLL's name; the callback is kept for a PSU
 * DLL without remote control. No PSU DLL here calls it.
 */

typedef int (*psuState_cb)(int dutIndex, int psuOn);

static psuState_cb callback;

int InstallPsuStateCallback(const char *dllName, psuState_cb cb)
{
	callback = cb;
	return 0;
}
