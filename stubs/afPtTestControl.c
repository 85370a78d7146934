/*
 * Stand-in for a test control library (per-DUT start/end hooks of a station), a device library that
 * cannot be had here. Configured as afPtTestControl.dll (loaded as libafPtTestControl.so).
 *
 * OnStartDut registers the DUT (its id and resource string length, read through the program's
 * callback table); OnEndDut reads the completion and result status and sets the DUT status: 0 for
 * a completed DUT, or the code below for a DUT whose test was aborted or ended with a result error
 * (texts from GetErrorMessage). When the resource string names a file, one line per start and end
 * is appended to it (the station log). GetDutResourceString is never called: Mono cannot marshal
 * that callback.
 */
#include <stdarg.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#if defined(__i386__)
#define STDCALL __attribute__((stdcall))
#else
#define STDCALL
#endif

enum { eInvalidDutCount = -1, eInvalidDutIndex = -2, eDutNotStarted = -3, eCallbackTableTooSmall = -4,
	eFailAllocMem = -5, eDutAborted = -6, eDutResultError = -7, eUnknownErrorCode = -8 };
static const char *messages[] = { "", "Invalid DUT count", "Invalid DUT index", "DUT end reported without a start",
	"Callback table too small", "Failed to allocate memory", "DUT test aborted", "DUT result error",
	"Unknown error code" };
#define NMESSAGES ((int)(sizeof messages / sizeof *messages))

enum { csComplete = 0, csAborted = 1 };
enum { rsNoStatus = 0, rsPass = 1, rsFail = 2, rsError = 3 };

typedef struct {
	int structSize;
	int (STDCALL *GetDutId)(int dut, void *h);
	int (STDCALL *GetDutResourceStringLength)(int dut, void *h);
	void (STDCALL *GetDutResourceString)(int dut, char *buf, int len, void *h);
} onStartTable_t;

typedef struct {
	int structSize;
	int (STDCALL *GetCompletionStatus)(int dut, void *h);
	int (STDCALL *GetResultStatus)(int dut, void *h);
	void (STDCALL *SetResultStatus)(int dut, int status, void *h);
	void (STDCALL *SetDutStatus)(int dut, int status, void *h);
} onEndTable_t;

typedef struct { int started, id; } dut_t;
typedef struct { int dutCount; char *log; dut_t duts[]; } testControl_t;

static void logLine(testControl_t *tc, const char *fmt, ...)
{
	FILE *f = tc->log ? fopen(tc->log, "a") : NULL;
	if (f) {
		va_list args;
		va_start(args, fmt);
		vfprintf(f, fmt, args);
		va_end(args);
		fclose(f);
	}
}

int afPtTestControl_Create(int dutCount, const char *rs, void **h)
{
	if (dutCount <= 0)
		return eInvalidDutCount;
	testControl_t *tc = calloc(1, sizeof *tc + dutCount * sizeof(dut_t));
	if (!tc)
		return eFailAllocMem;
	tc->dutCount = dutCount;
	tc->log = rs && *rs ? strdup(rs) : NULL;
	*h = tc;
	return 0;
}

int afPtTestControl_Destroy(void *h)
{
	testControl_t *tc = h;
	if (tc)
		free(tc->log);
	free(tc);
	return 0;
}

int afPtTestControl_OnStartDut(void *h, int dutIndex, void *cbHandle)
{
	testControl_t *tc = h;
	if (dutIndex < 0 || dutIndex >= tc->dutCount)
		return eInvalidDutIndex;
	onStartTable_t *t = *(onStartTable_t **)cbHandle;
	if (t->structSize < (int)(offsetof(onStartTable_t, GetDutResourceStringLength) + sizeof t->GetDutResourceStringLength))
		return eCallbackTableTooSmall;
	dut_t *dut = &tc->duts[dutIndex];
	dut->id = t->GetDutId(dutIndex, cbHandle);
	dut->started = 1;
	logLine(tc, "start dut=%d id=%d resourceLength=%d\n", dutIndex, dut->id, t->GetDutResourceStringLength(dutIndex, cbHandle));
	return 0;
}

int afPtTestControl_OnEndDut(void *h, int dutIndex, void *cbHandle)
{
	testControl_t *tc = h;
	if (dutIndex < 0 || dutIndex >= tc->dutCount)
		return eInvalidDutIndex;
	onEndTable_t *t = *(onEndTable_t **)cbHandle;
	if (t->structSize < (int)sizeof(onEndTable_t))
		return eCallbackTableTooSmall;
	dut_t *dut = &tc->duts[dutIndex];
	if (!dut->started)
		return eDutNotStarted;
	dut->started = 0;
	int completion = t->GetCompletionStatus(dutIndex, cbHandle);
	int result = t->GetResultStatus(dutIndex, cbHandle);
	int status = completion == csAborted ? eDutAborted : result == rsError ? eDutResultError : 0;
	t->SetDutStatus(dutIndex, status, cbHandle);
	logLine(tc, "end dut=%d id=%d completion=%d result=%d status=%d\n", dutIndex, dut->id, completion, result, status);
	return 0;
}

int afPtTestControl_GetErrorMessageLength(int code, int *len)
{
	if (code > 0 || -code >= NMESSAGES)
		return eUnknownErrorCode;
	*len = (int)strlen(messages[-code]);
	return 0;
}

int afPtTestControl_GetErrorMessage(int code, char *buf, int len)
{
	if (code > 0 || -code >= NMESSAGES || len <= 0)
		return eUnknownErrorCode;
	snprintf(buf, len, "%s", messages[-code]);
	return 0;
}
