/*
 * kernel32 - STAND-IN for the part of the Windows system library kernel32.dll that the program
 * calls (LoadLibrary, GetProcAddress, FreeLibrary), which does not exist here. The calls map onto
 * dlopen/dlsym/dlclose; a name "<dir>\<base>.dll" is looked for as the file itself, then as
 * lib<base>.so in <dir>, in this library's own folder, and on the library search path.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

static void* OpenIn(const char* dir, int dirLength, const char* base, int baseLength)
{
	char path[PATH_MAX];
	snprintf(path, sizeof(path), "%.*slib%.*s.so", dirLength, dir, baseLength, base);
	return dlopen(path, RTLD_NOW);
}

void* LoadLibrary(const char* name)
{
	if (name == NULL) return NULL;
	const char* base = name;
	for (const char* p = name; *p; p++)
		if (*p == '/' || *p == '\\') base = p + 1;
	int baseLength = (int)strlen(base);
	if (baseLength > 4 && strcasecmp(base + baseLength - 4, ".dll") == 0) baseLength -= 4;

	void* h = NULL;
	if (strchr(name, '/') && access(name, F_OK) == 0) h = dlopen(name, RTLD_NOW);
	if (!h && base != name) h = OpenIn(name, (int)(base - name), base, baseLength);
	Dl_info info;
	if (!h && dladdr((void*)LoadLibrary, &info) && info.dli_fname) {
		const char* slash = strrchr(info.dli_fname, '/');
		if (slash) h = OpenIn(info.dli_fname, (int)(slash - info.dli_fname + 1), base, baseLength);
	}
	if (!h) h = OpenIn("", 0, base, baseLength);
	return h;
}

void* GetProcAddress(void* module, const char* procedureName)
{
	return (module && procedureName) ? dlsym(module, procedureName) : NULL;
}

int FreeLibrary(void* module)
{
	return module != NULL && dlclose(module) == 0;
}
