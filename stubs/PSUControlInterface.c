/*
 * Stand-in for the manual PSU control interface library, which cannot be had here. Configured as
 * PSUControlInterface.dll (loaded as libPSUControlInterface.so beside the program).
 *
 * The program installs its prompt callback with the PSU DLL's name. Only a PSU DLL without remote
 * control would call it, and there is none here, so the callback is not kept.
 */

typedef int (*psuState_cb)(int dutIndex, int psuOn);

int InstallPsuStateCallback(const char *dllName, psuState_cb cb)
{
	return 0;
}
