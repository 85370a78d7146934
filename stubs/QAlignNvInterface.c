/*
 * Stand-in for the QAlign NV write interface library (it hands the alignment results of a DUT to
 * the configured NV writer DLL, which writes them to the DUT's non-volatile memory over QMSL); both
 * cannot be had here. Configured as QAlignNvInterface.dll (loaded as libQAlignNvInterface.so).
 *
 * The DUT's non-volatile memory is stood in for by the file the NV writer resource string
 * (configFile) names: each write appends one line with the DUT index, the writer DLL, the test group
 * and the user data. Calls may come from several DUT threads at once.
 */
#include <pthread.h>
#include <stdio.h>
#include <string.h>

enum { eNoWriterDll = -1, eNoQmslConnection = -2, eInvalidDutIndex = -3, eNoConfigFile = -4, eWriteFailed = -5,
	eUnknownErrorCode = -6 };
static const char *messages[] = { "", "No NV writer DLL defined", "No QMSL connection to the DUT", "Invalid DUT index",
	"No NV writer resource (configuration file) defined", "Failed to write NV data", "Unknown error code" };
#define NMESSAGES ((int)(sizeof messages / sizeof *messages))

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int WriteNVData(const char *nvWriterDll, int dutIndex, void *testGroup, void *qmsl, const char *configFile, const char *userData)
{
	if (!nvWriterDll || !*nvWriterDll)
		return eNoWriterDll;
	if (!qmsl)
		return eNoQmslConnection;
	if (dutIndex < 0)
		return eInvalidDutIndex;
	if (!configFile || !*configFile)
		return eNoConfigFile;
	pthread_mutex_lock(&lock);
	FILE *f = fopen(configFile, "a");
	int failed = !f || fprintf(f, "dut=%d writer=%s testGroup=%p userData=%s\n", dutIndex, nvWriterDll, testGroup,
		userData ? userData : "") < 0;
	if (f)
		failed |= fclose(f) != 0;
	pthread_mutex_unlock(&lock);
	return failed ? eWriteFailed : 0;
}

int GetErrorStringLength(int code, int *length)
{
	if (code > 0 || -code >= NMESSAGES)
		return eUnknownErrorCode;
	*length = (int)strlen(messages[-code]);
	return 0;
}

int GetErrorString(int code, char *buf, int length)
{
	if (code > 0 || -code >= NMESSAGES || length <= 0)
		return eUnknownErrorCode;
	snprintf(buf, length, "%s", messages[-code]);
	return 0;
}
