/*
 * afPtDotNetResultWriter - STAND-IN for the Windows result writer afPtDotNetResultWriter.dll,
 * which cannot be had here. The test engine (afPtCore) loads it on
 * afPtCore_Sequencer_InstallResultWriter and writes its result tree through the
 * afPtResultWriter_* functions below; the managed Fenmenia.PXI.Maestro.ResultWriter.DotNetResultWriter
 * hands its callbacks in through afPtDotNetResultWriter_InstallCallbacks, and every factory,
 * context, value, metadata and status the engine writes is passed on to those callbacks. The
 * managed side writes metadata back onto a context with afPtResultWriter_Context_WriteMetaData.
 *
 * Handles are allocated here; a context handle is valid from its creation until it is closed.
 * All functions return 0 on success, -1 for an invalid handle, -2 for a null argument.
 */
#include <stdlib.h>

typedef int AFBOOL;

typedef void (*FactoryCreated)(void* factory, const char* resourceString);
typedef void (*FactoryDestroyed)(void* factory);
typedef void (*DutContextCreated)(void* factory, void* context, int dutIndex);
typedef void (*ContextCreated)(void* parent, void* context, const char* name, int contextType);
typedef void (*ContextClosed)(void* context);
typedef void (*ValueWritten)(void* context, int valueType, const void* values, int count);
typedef void (*MetaDataWritten)(void* context, const char* name, const char* value);
typedef void (*StatusUpdated)(void* context, AFBOOL updateErrorCode, int dutErrorCode, AFBOOL updateResultStatus, int resultStatus);

enum { FACTORY_MAGIC = 0x52574601, CONTEXT_MAGIC = 0x52574302 };
enum { E_HANDLE = -1, E_ARGUMENT = -2 };

typedef struct { int magic; } Handle;

static struct {
	FactoryCreated factoryCreated;
	FactoryDestroyed factoryDestroyed;
	DutContextCreated dutContextCreated;
	ContextCreated contextCreated;
	ContextClosed contextClosed;
	ValueWritten valueWritten;
	MetaDataWritten metaDataWritten;
	StatusUpdated statusUpdated;
} callbacks;

static Handle* NewHandle(int magic)
{
	Handle* h = malloc(sizeof(Handle));
	if (h) h->magic = magic;
	return h;
}

static int IsHandle(void* h, int magic)
{
	return h != NULL && ((Handle*)h)->magic == magic;
}

/* Called by the managed DotNetResultWriter; the last caller receives the results. */
int afPtDotNetResultWriter_InstallCallbacks(FactoryCreated factoryCreated, FactoryDestroyed factoryDestroyed,
	DutContextCreated dutContextCreated, ContextCreated contextCreated, ContextClosed contextClosed,
	ValueWritten valueWritten, MetaDataWritten metaDataWritten, StatusUpdated statusUpdated)
{
	callbacks.factoryCreated = factoryCreated;
	callbacks.factoryDestroyed = factoryDestroyed;
	callbacks.dutContextCreated = dutContextCreated;
	callbacks.contextCreated = contextCreated;
	callbacks.contextClosed = contextClosed;
	callbacks.valueWritten = valueWritten;
	callbacks.metaDataWritten = metaDataWritten;
	callbacks.statusUpdated = statusUpdated;
	return 0;
}

/* One factory per execution; resourceString is the one given to InstallResultWriter. */
int afPtResultWriter_Factory_Create(const char* resourceString, void** factory)
{
	if (factory == NULL) return E_ARGUMENT;
	*factory = NewHandle(FACTORY_MAGIC);
	if (callbacks.factoryCreated) callbacks.factoryCreated(*factory, resourceString ? resourceString : "");
	return 0;
}

int afPtResultWriter_Factory_Destroy(void* factory)
{
	if (!IsHandle(factory, FACTORY_MAGIC)) return E_HANDLE;
	if (callbacks.factoryDestroyed) callbacks.factoryDestroyed(factory);
	((Handle*)factory)->magic = 0;
	free(factory);
	return 0;
}

int afPtResultWriter_Factory_CreateDutContext(void* factory, int dutIndex, void** context)
{
	if (!IsHandle(factory, FACTORY_MAGIC)) return E_HANDLE;
	if (context == NULL) return E_ARGUMENT;
	*context = NewHandle(CONTEXT_MAGIC);
	if (callbacks.dutContextCreated) callbacks.dutContextCreated(factory, *context, dutIndex);
	return 0;
}

/* contextType: the values of ResultWriterContextType (User = 0 ... TraceObject = 12). */
int afPtResultWriter_Context_Create(void* parent, const char* name, int contextType, void** context)
{
	if (!IsHandle(parent, CONTEXT_MAGIC)) return E_HANDLE;
	if (context == NULL || name == NULL) return E_ARGUMENT;
	*context = NewHandle(CONTEXT_MAGIC);
	if (callbacks.contextCreated) callbacks.contextCreated(parent, *context, name, contextType);
	return 0;
}

int afPtResultWriter_Context_Close(void* context)
{
	if (!IsHandle(context, CONTEXT_MAGIC)) return E_HANDLE;
	if (callbacks.contextClosed) callbacks.contextClosed(context);
	((Handle*)context)->magic = 0;
	free(context);
	return 0;
}

/*
 * valueType: 0 int, 1 long long, 2 double, 3 AFBOOL, 4 const char*. count < 0: values points to one
 * value (for strings: is the string); count >= 0: an array of count values (strings: const char**).
 */
int afPtResultWriter_Context_Write(void* context, int valueType, const void* values, int count)
{
	if (!IsHandle(context, CONTEXT_MAGIC)) return E_HANDLE;
	if (values == NULL || valueType < 0 || valueType > 4) return E_ARGUMENT;
	if (callbacks.valueWritten) callbacks.valueWritten(context, valueType, values, count);
	return 0;
}

int afPtResultWriter_Context_WriteMetaData(void* context, const char* name, const char* value)
{
	if (!IsHandle(context, CONTEXT_MAGIC)) return E_HANDLE;
	if (name == NULL || value == NULL) return E_ARGUMENT;
	if (callbacks.metaDataWritten) callbacks.metaDataWritten(context, name, value);
	return 0;
}

/* resultStatus: 0 not checked, 1 pass, 2 fail, 3 error. */
int afPtResultWriter_Context_UpdateStatus(void* context, AFBOOL updateErrorCode, int dutErrorCode, AFBOOL updateResultStatus, int resultStatus)
{
	if (!IsHandle(context, CONTEXT_MAGIC)) return E_HANDLE;
	if (callbacks.statusUpdated) callbacks.statusUpdated(context, updateErrorCode, dutErrorCode, updateResultStatus, resultStatus);
	return 0;
}
