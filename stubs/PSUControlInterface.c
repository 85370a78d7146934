/*
 * Stand-in for the manual PSU control interface library and for a PSU library without remote
 * control (the one kind that calls the interface's callback), both of which cannot be had here.
 * Configured as PSUControlInterface.dll, the PSU control's DLL (loaded as libPSUControlInterface.so
 * beside the program).
 *
 * The program installs its prompt callback with the PSU DLL's name. When the engine switches a
 * DUT's PSU through this library, the operator is asked through the callback installed for that
 * DLL, and the answer is returned. Calls may come from several threads at once.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

typedef int (*psuState_cb)(int dutIndex, int psuOn);

typedef struct installed { psuState_cb cb; struct installed *next; char dllName[]; } installed_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static installed_t *callbacks;

static installed_t *find(const char *dllName)
{
	installed_t *i = callbacks;
	while (i && strcmp(i->dllName, dllName) != 0)
		i = i->next;
	return i;
}

int InstallPsuStateCallback(const char *dllName, psuState_cb cb)
{
	pthread_mutex_lock(&lock);
	installed_t *i = find(dllName);
	if (!i && (i = malloc(sizeof *i + strlen(dllName) + 1))) {
		strcpy(i->dllName, dllName);
		i->next = callbacks;
		callbacks = i;
	}
	if (i)
		i->cb = cb;
	pthread_mutex_unlock(&lock);
	return i ? 0 : -1;
}

/* Asks for PSU psuIndex of dllName to be switched on or off: 1 when the operator did it, 0 when
   refused or when no callback is installed for dllName. */
int PSUControl_SetPsuState(const char *dllName, int psuIndex, int psuOn)
{
	pthread_mutex_lock(&lock);
	installed_t *i = find(dllName);
	psuState_cb cb = i ? i->cb : NULL;
	pthread_mutex_unlock(&lock);
	return cb && cb(psuIndex, psuOn);
}
