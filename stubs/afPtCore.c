/*
 * afPtCore - STAND-IN for the PXI test engine afPtCore.dll (and afPtQAlign.dll: bin/libafPtQAlign.so
 * is a symlink to this library), a Windows engine that drives PXI instruments and DUTs which
 * cannot be had here. It exports the functions of MaestroDllInterface (Imports.cs) that the
 * program calls.
 *
 * It keeps the objects its callers create (sequencer, test plan, node handles, error logs, DUT
 * manager, connection/PSU/switch controls), reads the saved test plan XML (libxml2), and runs a
 * plan on a thread of its own by walking the plan's enabled nodes for each DUT of the DUT manager.
 * No instrument is measured: each result is computed from the plan and the DUT (RunMeasurements):
 *
 *   L   = S + m + r + 0.1 * dutId
 *         S = sum of the numbers in the settings in effect (test group settings, overridden by the
 *             test point's; True/False count 1/0, array and struct items are summed, text ignored),
 *         m = 1-based position of the measurement in its Measurements list,
 *         r = 0-based position of the result among the measurement's results.
 *   n   = setting IterationCount (default 1) samples x_j = L + 0.1 * (j - (n - 1) / 2).
 *   live/last/maxhold = x_(n-1), minhold = x_0, absminhold/absmaxhold = min/max |x_j|,
 *   average = L, stddev = standard deviation of the samples, alltrue = every x_j > 0.
 *
 * The results of a measurement of a built-in test group are the ones its limits name (Limit@result,
 * see the limits XML format); a measurement without limits gives one result named after its id with
 * the enum prefix removed ("afPtUtil_miPsuCurrent" -> "PsuCurrent"). A custom module test group
 * (customType/customName) is run by the module details XML its registry entry names (ModuleFile):
 * measurement afPtCustom_miMeas<N> gives the results the module defines for measurement id N, with
 * their own names, value types and result types; the module's setting defaults count in S for the
 * settings the plan does not hold. Value x of a result type:
 *   scalar              x, as its type (integers rounded, Boolean x > 0)
 *   array               elements x + 0.1 k, k = 0..E-1
 *   indexed             a context per index value 0..E-1 (double index: 0..n-1 each), element k
 *                       (in index order) x + 0.1 k
 *   trace               x/y arrays, x_k = k, y_k = x - ((k - 50) / 50)^2 for k = 0..100
 *   E = the item count of a CompareAgainstArray limit, else n.
 * Each result is checked against the limits the plan holds and the result tree goes out through
 * the result writer library loaded by afPtCore_Sequencer_InstallResultWriter (afPtResultWriter_*
 * functions).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <libxml/parser.h>
#include <libxml/tree.h>
#include <libxml/xmlerror.h>
#include <limits.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

typedef int AFBOOL;

/* ---- Error codes ---- */

enum {
	E_HANDLE = -1, E_ARGUMENT = -2, E_MEMORY = -3, E_INDEX = -4,
	E_PLAN_LOAD = -10, E_PLAN_SAVE = -11,
	E_BUSY = -20, E_NO_PLAN = -21, E_NO_DUT_MANAGER = -22, E_NO_DUTS = -23, E_NO_COMMS = -24,
	E_NO_DCC = -25, E_THREAD = -26,
	E_RW_LOAD = -30, E_RW_ENTRY = -31, E_RW_CALL = -32, E_RC_LOAD = -33,
	E_DUT_INDEX = -40, E_PORTS = -41, E_PSU = -42,
	E_ABORTED = -64
};

static const struct { int code; const char* text; } errorTexts[] = {
	{ 0, "Success" },
	{ E_HANDLE, "Invalid object handle" },
	{ E_ARGUMENT, "Invalid argument (null pointer or negative count)" },
	{ E_MEMORY, "Out of memory" },
	{ E_INDEX, "Index out of range" },
	{ E_PLAN_LOAD, "The test plan could not be loaded (see the error log)" },
	{ E_PLAN_SAVE, "The test plan could not be written to the file" },
	{ E_BUSY, "The sequencer is already executing a test plan" },
	{ E_NO_PLAN, "No test plan was given to execute" },
	{ E_NO_DUT_MANAGER, "No DUT manager was given to execute on" },
	{ E_NO_DUTS, "The DUT manager has no DUTs" },
	{ E_NO_COMMS, "DUT communications are not initialised" },
	{ E_NO_DCC, "No device connection control is assigned to the DUT manager" },
	{ E_THREAD, "The execution thread could not be started" },
	{ E_RW_LOAD, "The result writer library could not be loaded" },
	{ E_RW_ENTRY, "The result writer library lacks a required entry point" },
	{ E_RW_CALL, "The result writer failed to create its factory" },
	{ E_RC_LOAD, "The retry control library could not be loaded" },
	{ E_DUT_INDEX, "DUT index out of range" },
	{ E_PORTS, "Invalid DUT port definition" },
	{ E_PSU, "The DUT's PSU was not switched (refused by the operator, or the PSU library could not be loaded)" },
	{ E_ABORTED, "Execution aborted" },
};

static const char* ErrorText(int code)
{
	for (size_t i = 0; i < sizeof(errorTexts) / sizeof(errorTexts[0]); i++)
		if (errorTexts[i].code == code) return errorTexts[i].text;
	return NULL;
}

/* Copies up to bufferLength characters and a terminator (the caller's buffer holds one more). */
static void CopyText(const char* text, char* buffer, int bufferLength)
{
	int n = (int)strlen(text);
	if (n > bufferLength) n = bufferLength;
	if (n < 0) n = 0;
	memcpy(buffer, text, (size_t)n);
	buffer[n] = 0;
}

/* ---- Objects ---- */

/* Every handle starts with an Object header; the registry holds the live top-level objects. */
enum { K_SEQUENCER = 1, K_PLAN, K_NODE_REF, K_ERROR_LOG, K_DUT_MANAGER, K_CONTROL, K_NODE };

typedef struct Object { int kind; struct Object* next; } Object;

static pthread_mutex_t registryLock = PTHREAD_MUTEX_INITIALIZER;
static Object* registry;

static void* Register(void* p, int kind)
{
	Object* o = p;
	if (!o) return NULL;
	o->kind = kind;
	pthread_mutex_lock(&registryLock);
	o->next = registry;
	registry = o;
	pthread_mutex_unlock(&registryLock);
	return o;
}

static int Unregister(void* h)
{
	int found = 0;
	pthread_mutex_lock(&registryLock);
	for (Object** p = &registry; *p; p = &(*p)->next)
		if (*p == h) { *p = ((Object*)h)->next; found = 1; break; }
	pthread_mutex_unlock(&registryLock);
	return found;
}

/* The live object h if it is of the given kind, else NULL. */
static void* Find(void* h, int kind)
{
	Object* found = NULL;
	if (!h) return NULL;
	pthread_mutex_lock(&registryLock);
	for (Object* o = registry; o; o = o->next)
		if (o == h && o->kind == kind) { found = o; break; }
	pthread_mutex_unlock(&registryLock);
	return found;
}

static char* Duplicate(const char* s)
{
	return strdup(s ? s : "");
}

static double Now(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec + t.tv_nsec / 1e9;
}

/* ---- Error log ---- */

typedef struct { Object o; char** messages; int count; } ErrorLog;

static void LogError(ErrorLog* log, const char* format, ...)
{
	char text[1024];
	va_list args;
	va_start(args, format);
	vsnprintf(text, sizeof(text), format, args);
	va_end(args);
	char** messages = realloc(log->messages, sizeof(char*) * (size_t)(log->count + 1));
	if (!messages) return;
	log->messages = messages;
	log->messages[log->count++] = strdup(text);
}

static void FreeErrorLog(ErrorLog* log)
{
	for (int i = 0; i < log->count; i++) free(log->messages[i]);
	free(log->messages);
	free(log);
}

/* ---- Test plan model ---- */

/* afPt_ResultType_t bits, in the order result types are written. */
static const struct { unsigned bit; const char* name; const char* context; } resultTypes[] = {
	{ 0x1, "afPt_rtLive", "live" }, { 0x2, "afPt_rtMinHold", "minhold" }, { 0x4, "afPt_rtMaxHold", "maxhold" },
	{ 0x8, "afPt_rtAbsMinHold", "absminhold" }, { 0x10, "afPt_rtAbsMaxHold", "absmaxhold" },
	{ 0x20, "afPt_rtAverage", "average" }, { 0x40, "afPt_rtStdDev", "stddev" }, { 0x80, "afPt_rtLast", "last" },
	{ 0x100, "afPt_rtAllTrue", "alltrue" }, { 0x200, "afPt_rtUnknown", "unknown" },
};
#define RESULT_TYPE_COUNT ((int)(sizeof(resultTypes) / sizeof(resultTypes[0])))
#define RT_ABS_MIN_HOLD 0x8
#define RT_ABS_MAX_HOLD 0x10

enum { C_NONE, C_BOTH_LIMITS, C_HIGH_LIMIT, C_LOW_LIMIT, C_MATCH_VALUE, C_NO_MATCH_VALUE };
static const char* comparisonNames[] = { "None", "BothLimits", "HighLimit", "LowLimit", "MatchValue", "NoMatchValue" };

typedef struct Limit {
	unsigned resultType;
	char* result;
	int comparison;
	int isArray, againstArray; /* limitType present / CompareAgainstArray */
	char *lowLimit, *highLimit, *targetValue;
	struct Limit* next;
} Limit;

typedef struct Measurement {
	char* id;
	unsigned types;
	Limit* limits;
	int inherit;                    /* ignore="true": not set here, a test point takes its group's */
	struct Measurement* next;
} Measurement;

typedef struct Setting { char* name; char* value; struct Setting* next; } Setting;

/* Value types of afPtResultWriter_Context_Write. */
enum { VT_INT = 0, VT_DOUBLE = 2, VT_BOOLEAN = 3, VT_STRING = 4 };

/* A result a custom module defines (module details XML, Results/Result). */
typedef struct Result {
	char* name;
	int measurementId;
	unsigned types;                 /* afPt_ResultType_t bits of its ResultTypes */
	int valueType;                  /* VT_INT, VT_DOUBLE or VT_BOOLEAN */
	int isArray, isTrace;
	int indexes;                    /* 0, 1 or 2 */
	struct Result* next;
} Result;

typedef int (*QAlignCallback)(const char* resourceString, void* testGroup, int dutIndex, void* qmsl, void* userData);

enum { N_PLAN, N_GROUP, N_POINT, N_INCLUDE };

typedef struct Node {
	Object o;                       /* kind K_NODE: a node is its own handle for the QAlign callback */
	int type;
	char *name, *groupType, *customType, *customName;
	int ignore;
	Setting* settings;
	Measurement* measurements;      /* enabled ones and ignored (inheriting) ones */
	int ownMeasurements;            /* a Measurements element that is not ignored */
	Setting* defaults;              /* custom module group: the module's settings and defaults */
	Result* results;                /* custom module group: the module's results */
	struct Node* parent;
	struct Node** children;
	int childCount;
	xmlDocPtr document;             /* plans read from a file: the document, for WriteToXml */
	QAlignCallback qalign;
	void* qalignUserData;
	char* qalignResourceString;
} Node;

typedef struct { Object o; Node* root; } Plan;
typedef struct { Object o; Node* node; } NodeRef;

static void FreeSettings(Setting* s)
{
	while (s) { Setting* next = s->next; free(s->name); free(s->value); free(s); s = next; }
}

static void FreeNode(Node* n)
{
	if (!n) return;
	for (int i = 0; i < n->childCount; i++) FreeNode(n->children[i]);
	free(n->children);
	FreeSettings(n->settings);
	FreeSettings(n->defaults);
	for (Result* r = n->results; r;) { Result* next = r->next; free(r->name); free(r); r = next; }
	for (Measurement* m = n->measurements; m;) {
		Measurement* next = m->next;
		for (Limit* l = m->limits; l;) {
			Limit* ln = l->next;
			free(l->result); free(l->lowLimit); free(l->highLimit); free(l->targetValue); free(l);
			l = ln;
		}
		free(m->id); free(m);
		m = next;
	}
	free(n->name); free(n->groupType); free(n->customType); free(n->customName); free(n->qalignResourceString);
	if (n->document) xmlFreeDoc(n->document);
	free(n);
}

static int AddChild(Node* parent, Node* child)
{
	Node** children = realloc(parent->children, sizeof(Node*) * (size_t)(parent->childCount + 1));
	if (!children) return 0;
	parent->children = children;
	parent->children[parent->childCount++] = child;
	child->parent = parent;
	return 1;
}

/* The node a handle stands for: a plan (its root), a node handle, or a node itself. */
static Node* AsNode(void* h)
{
	Plan* plan = Find(h, K_PLAN);
	if (plan) return plan->root;
	NodeRef* ref = Find(h, K_NODE_REF);
	if (ref) return ref->node;
	if (h && ((Object*)h)->kind == K_NODE) return h;
	return NULL;
}

/* Children as the caller indexes them: an include stands for the plan it pulls in. */
static Node* Container(Node* n)
{
	return (n->type == N_INCLUDE && n->childCount == 1) ? n->children[0] : n;
}

/* ---- Reading the plan XML ---- */

static char* Attribute(xmlNodePtr e, const char* name)
{
	xmlChar* v = xmlGetProp(e, (const xmlChar*)name);
	char* s = v ? strdup((const char*)v) : NULL;
	xmlFree(v);
	return s;
}

static int IsTrue(xmlNodePtr e, const char* name)
{
	char* v = Attribute(e, name);
	int result = v && strcasecmp(v, "true") == 0;
	free(v);
	return result;
}

static int Named(xmlNodePtr e, const char* name)
{
	return e->type == XML_ELEMENT_NODE && strcmp((const char*)e->name, name) == 0;
}

static char* Text(xmlNodePtr e)
{
	xmlChar* v = xmlNodeGetContent(e);
	char* s = strdup(v ? (const char*)v : "");
	xmlFree(v);
	return s;
}

static unsigned ParseResultType(const char* name)
{
	for (int i = 0; i < RESULT_TYPE_COUNT; i++)
		if (strcasecmp(name, resultTypes[i].name) == 0) return resultTypes[i].bit;
	return 0;
}

/* "afPt_rtLive, afPt_rtMaxHold" -> bits; an unknown name gives 0 in *bad. */
static unsigned ParseResultTypes(const char* list, char** bad)
{
	unsigned bits = 0;
	char* copy = strdup(list);
	char* save = NULL;
	for (char* t = strtok_r(copy, ", ", &save); t; t = strtok_r(NULL, ", ", &save)) {
		unsigned bit = ParseResultType(t);
		if (!bit && !*bad) *bad = strdup(t);
		bits |= bit;
	}
	free(copy);
	return bits;
}

/* A setting's value: the value attribute or text, array/struct items joined with ','. */
static char* SettingValue(xmlNodePtr e)
{
	char* v = Attribute(e, "value");
	if (v) return v;
	for (xmlNodePtr c = e->children; c; c = c->next) {
		if (Named(c, "Array") || Named(c, "Struct")) {
			size_t length = 1;
			char* joined = calloc(1, 1);
			for (xmlNodePtr item = c->children; item && joined; item = item->next) {
				if (!Named(item, "Value")) continue;
				char* t = Text(item);
				length += strlen(t) + 1;
				char* grown = realloc(joined, length);
				if (grown) { if (*grown) strcat(grown, ","); strcat(grown, t); }
				joined = grown;
				free(t);
			}
			return joined;
		}
	}
	return Text(e);
}

static void ReadSettings(Node* n, xmlNodePtr settings)
{
	Setting** tail = &n->settings;
	for (xmlNodePtr e = settings->children; e; e = e->next) {
		if (!Named(e, "Setting")) continue;  /* GUISetting values stay in the GUI */
		Setting* s = calloc(1, sizeof(Setting));
		if (!s) return;
		s->name = Attribute(e, "name");
		if (!s->name) s->name = strdup("");
		s->value = SettingValue(e);
		*tail = s;
		tail = &s->next;
	}
}

static int ReadLimit(Measurement* m, xmlNodePtr guiLimits, ErrorLog* log, const char* where)
{
	char* typeName = Attribute(guiLimits, "resultType");
	unsigned type = typeName ? ParseResultType(typeName) : 0;
	if (!type) {
		LogError(log, "%s: measurement %s: unknown limits result type '%s'", where, m->id, typeName ? typeName : "");
		free(typeName);
		return 0;
	}
	free(typeName);
	xmlNodePtr e = guiLimits->children;
	while (e && !Named(e, "Limit")) e = e->next;
	if (!e) return 1;
	char* comparison = Attribute(e, "comparison");
	int c = -1;
	for (int i = 0; comparison && i < (int)(sizeof(comparisonNames) / sizeof(comparisonNames[0])); i++)
		if (strcmp(comparison, comparisonNames[i]) == 0) c = i;
	char* result = Attribute(e, "result");
	if (c < 0 || !result) {
		LogError(log, "%s: measurement %s: invalid limit (result '%s', comparison '%s')", where, m->id,
			result ? result : "", comparison ? comparison : "");
		free(comparison);
		free(result);
		return 0;
	}
	free(comparison);
	Limit* l = calloc(1, sizeof(Limit));
	if (!l) { free(result); return 0; }
	l->resultType = type;
	l->result = result;
	l->comparison = c;
	char* limitType = Attribute(e, "limitType");
	l->isArray = limitType != NULL;
	l->againstArray = limitType && strcmp(limitType, "CompareAgainstArray") == 0;
	free(limitType);
	l->lowLimit = Attribute(e, "lowLimit");
	l->highLimit = Attribute(e, "highLimit");
	l->targetValue = Attribute(e, "targetValue");
	l->next = m->limits;
	m->limits = l;
	return 1;
}

static int ReadMeasurements(Node* n, xmlNodePtr measurements, ErrorLog* log)
{
	int ok = 1;
	n->ownMeasurements = !IsTrue(measurements, "ignore");
	Measurement** tail = &n->measurements;
	for (xmlNodePtr e = measurements->children; e; e = e->next) {
		if (!Named(e, "Measurement")) continue;
		char* id = Attribute(e, "id");
		if (!id) { LogError(log, "%s: Measurement without id", n->name); ok = 0; continue; }
		char* enabled = Attribute(e, "enabled");
		int inherit = IsTrue(e, "ignore");
		int skip = !inherit && enabled && strcasecmp(enabled, "false") == 0;
		free(enabled);
		if (skip) { free(id); continue; }
		Measurement* m = calloc(1, sizeof(Measurement));
		if (!m) { free(id); return 0; }
		m->id = id;
		m->inherit = inherit;
		char* types = Attribute(e, "type");
		char* bad = NULL;
		m->types = types ? ParseResultTypes(types, &bad) : 0x1;
		if (bad) { LogError(log, "%s: measurement %s: unknown result type '%s'", n->name, id, bad); ok = 0; free(bad); }
		free(types);
		*tail = m;
		tail = &m->next;
		for (xmlNodePtr g = e->children; g; g = g->next)
			if (Named(g, "GUIData"))
				for (xmlNodePtr l = g->children; l; l = l->next)
					if (Named(l, "GUILimits") && !ReadLimit(m, l, log, n->name)) ok = 0;
	}
	return ok;
}

static Node* NewNode(int type, xmlNodePtr e)
{
	Node* n = calloc(1, sizeof(Node));
	if (!n) return NULL;
	n->o.kind = K_NODE;
	n->type = type;
	n->name = Attribute(e, "name");
	if (!n->name) n->name = strdup("");
	n->ignore = IsTrue(e, "ignore");
	return n;
}

static void CollectXmlError(void* userData, const xmlError* error)
{
	if (error && error->message && error->file)
		LogError(userData, "%s(%d): %.*s", error->file, error->line, (int)strcspn(error->message, "\n"), error->message);
}

/* The text of e's first child element of that name, or NULL. */
static char* ChildText(xmlNodePtr e, const char* name)
{
	for (xmlNodePtr c = e->children; c; c = c->next)
		if (Named(c, name)) return Text(c);
	return NULL;
}

/* A module result's ResultTypes, "Live, Min, Max": Min, Max, AbsMin and AbsMax are the holds. */
static unsigned ModuleResultTypes(const char* list)
{
	unsigned bits = 0;
	char* copy = strdup(list);
	char* save = NULL;
	for (char* t = strtok_r(copy, ", ", &save); t; t = strtok_r(NULL, ", ", &save)) {
		char name[64];
		snprintf(name, sizeof(name), "afPt_rt%s%s", t, (strstr(t, "Min") || strstr(t, "Max")) ? "Hold" : "");
		bits |= ParseResultType(name);
	}
	free(copy);
	return bits;
}

/* The module details file of a custom module: value XML of its registry entry
   HKLM\Software\Fenmenia\PXIMaestro\CustomModule\<customType>\<customName>. Mono keeps HKLM in files:
   <MONO_REGISTRY_PATH, else /etc/mono/registry>/LocalMachine/<key path in lower case>/values.xml,
   holding <values><value name="XML" type="string">file</value>...</values>. */
static char* ModuleFile(const char* customType, const char* customName)
{
	const char* store = getenv("MONO_REGISTRY_PATH");
	char path[PATH_MAX];
	int n = snprintf(path, sizeof(path), "%s/LocalMachine/", store ? store : "/etc/mono/registry");
	snprintf(path + n, sizeof(path) - (size_t)n, "software/fenmenia/pximaestro/custommodule/%s/%s/values.xml", customType, customName);
	for (char* p = path + n; *p; p++) *p = (char)tolower((unsigned char)*p);
	char* file = NULL;
	xmlDocPtr values = access(path, R_OK) == 0 ? xmlReadFile(path, NULL, XML_PARSE_NONET) : NULL;
	xmlNodePtr root = values ? xmlDocGetRootElement(values) : NULL;
	for (xmlNodePtr e = root ? root->children : NULL; e && !file; e = e->next) {
		char* name = Named(e, "value") ? Attribute(e, "name") : NULL;
		if (name && strcasecmp(name, "XML") == 0) file = Text(e);
		free(name);
	}
	if (values) xmlFreeDoc(values);
	for (char* p = file; p && *p; p++) if (*p == '\\') *p = '/';
	return file;
}

/* A custom module test group: the settings (with their defaults) and results of its module. */
static int ReadModule(Node* n, ErrorLog* log)
{
	char* file = ModuleFile(n->customType, n->customName);
	xmlSetStructuredErrorFunc(log, (xmlStructuredErrorFunc)CollectXmlError);
	xmlDocPtr module = file ? xmlReadFile(file, NULL, XML_PARSE_NONET) : NULL;
	xmlSetStructuredErrorFunc(NULL, NULL);
	xmlNodePtr root = module ? xmlDocGetRootElement(module) : NULL;
	if (!root || !Named(root, "CustomDllConfiguration")) {
		LogError(log, "Test group '%s': custom module %s\\%s %s", n->name, n->customType, n->customName,
			file ? "has no module details file that can be read" : "is not registered");
		free(file);
		if (module) xmlFreeDoc(module);
		return 0;
	}
	Setting** defaults = &n->defaults;
	Result** results = &n->results;
	for (xmlNodePtr list = root->children; list; list = list->next) {
		for (xmlNodePtr e = list->children; e; e = e->next) {
			if (Named(list, "Settings") && Named(e, "Setting")) {
				Setting* s = calloc(1, sizeof(Setting));
				if (!s) break;
				s->name = Attribute(e, "name");
				s->value = ChildText(e, "Default");
				if (!s->name) s->name = strdup("");
				if (!s->value) s->value = strdup("");
				*defaults = s;
				defaults = &s->next;
			}
			else if (Named(list, "Results") && Named(e, "Result")) {
				Result* r = calloc(1, sizeof(Result));
				if (!r) break;
				char* type = ChildText(e, "Type");
				char* id = ChildText(e, "MeasurementId");
				char* types = ChildText(e, "ResultTypes");
				char* index = ChildText(e, "IndexType");
				char* index2 = ChildText(e, "SecondaryIndexType");
				r->name = Attribute(e, "name");
				if (!r->name) r->name = strdup("");
				r->measurementId = id ? atoi(id) : -1;
				r->types = types ? ModuleResultTypes(types) : 0x1;
				r->isTrace = type && strcmp(type, "Trace") == 0;
				r->isArray = type && strstr(type, "[]") != NULL;
				r->valueType = (!type || r->isTrace || strncmp(type, "Real", 4) == 0) ? VT_DOUBLE
					: strncmp(type, "Boolean", 7) == 0 ? VT_BOOLEAN : VT_INT;
				r->indexes = (index && *index) + (index2 && *index2);
				free(type); free(id); free(types); free(index); free(index2);
				*results = r;
				results = &r->next;
			}
		}
	}
	free(file);
	xmlFreeDoc(module);
	return 1;
}

/* TestGroup (with its TestPoints) or TestPoint. */
static Node* ReadGroupOrPoint(int type, xmlNodePtr e, Node* group, ErrorLog* log, int* ok)
{
	Node* n = NewNode(type, e);
	if (!n) return NULL;
	n->groupType = Attribute(e, type == N_GROUP ? "type" : "groupType");
	n->customType = Attribute(e, "customType");
	n->customName = Attribute(e, "customName");
	if (group) {
		free(n->groupType); free(n->customType); free(n->customName);
		n->groupType = Duplicate(group->groupType);
		n->customType = group->customType ? strdup(group->customType) : NULL;
		n->customName = group->customName ? strdup(group->customName) : NULL;
	}
	if (!n->groupType) { LogError(log, "Test group '%s' has no type", n->name); *ok = 0; }
	if (!group && n->customType && n->customName && !ReadModule(n, log)) *ok = 0;
	for (xmlNodePtr c = e->children; c; c = c->next) {
		if (Named(c, "Settings")) ReadSettings(n, c);
		else if (Named(c, "Measurements")) { if (!ReadMeasurements(n, c, log)) *ok = 0; }
		else if (type == N_GROUP && Named(c, "TestPoint")) {
			Node* point = ReadGroupOrPoint(N_POINT, c, n, log, ok);
			if (point) AddChild(n, point);
		}
	}
	return n;
}

static Node* ReadPlanFile(const char* file, ErrorLog* log, int depth);

static Node* ReadPlanElement(xmlNodePtr e, const char* folder, ErrorLog* log, int depth, int* ok)
{
	Node* n = NewNode(N_PLAN, e);
	if (!n) return NULL;
	for (xmlNodePtr c = e->children; c; c = c->next) {
		Node* child = NULL;
		if (Named(c, "TestGroup")) child = ReadGroupOrPoint(N_GROUP, c, NULL, log, ok);
		else if (Named(c, "TestPlan")) child = ReadPlanElement(c, folder, log, depth, ok);
		else if (Named(c, "Include")) {
			child = NewNode(N_INCLUDE, c);
			char* path = Attribute(c, "path");
			if (child && path) {
				char full[PATH_MAX];
				for (char* p = path; *p; p++) if (*p == '\\') *p = '/';
				snprintf(full, sizeof(full), "%s%s", path[0] == '/' ? "" : folder, path);
				Node* included = ReadPlanFile(full, log, depth + 1);
				if (included) AddChild(child, included); else *ok = 0;
			}
			else if (child) { LogError(log, "Include without path in test plan '%s'", n->name); *ok = 0; }
			free(path);
		}
		if (child) AddChild(n, child);
	}
	return n;
}

static Node* ReadPlanFile(const char* file, ErrorLog* log, int depth)
{
	if (depth > 16) { LogError(log, "%s: test plans include each other too deeply", file); return NULL; }
	xmlSetStructuredErrorFunc(log, (xmlStructuredErrorFunc)CollectXmlError);
	xmlDocPtr document = xmlReadFile(file, NULL, XML_PARSE_NONET);
	xmlSetStructuredErrorFunc(NULL, NULL);
	if (!document) { LogError(log, "%s: the test plan file could not be read", file); return NULL; }
	xmlNodePtr root = xmlDocGetRootElement(document);
	if (!root || !Named(root, "TestPlan")) {
		LogError(log, "%s: the root element is not TestPlan", file);
		xmlFreeDoc(document);
		return NULL;
	}
	char folder[PATH_MAX];
	const char* slash = strrchr(file, '/');
	snprintf(folder, sizeof(folder), "%.*s", slash ? (int)(slash - file + 1) : 0, file);
	int ok = 1;
	Node* n = ReadPlanElement(root, folder, log, depth, &ok);
	if (!n || !ok) { FreeNode(n); xmlFreeDoc(document); return NULL; }
	n->document = document;
	return n;
}

/* ---- Controls and DUT manager ---- */

/* A connection, PSU or switch control: no device is driven here, so it is a handle to assign; a PSU
   control keeps its library's path, through which a DUT's power is switched (SwitchPsu). */
typedef struct { Object o; char* dllPath; } Control;

typedef struct {
	char* resourceString;
	int dutId;
	int psuIndex;
} Dut;

typedef struct {
	Object o;
	Dut* duts;
	int dutCount;
	void *dcc, *psu, *switchControl;   /* the assigned controls, as handles (the PSU looked up by Find) */
	int commsOpen;
	int autoPsu;
	int addressSource;
	int timeLogging;
	double dutControlTime;
} DutManager;

static int CreateControl(void** handle)
{
	if (!handle) return E_ARGUMENT;
	Control* c = calloc(1, sizeof(Control));
	if (!c) return E_MEMORY;
	*handle = Register(c, K_CONTROL);
	return 0;
}

static int AddDut(DutManager* m, const char* resourceString)
{
	Dut* duts = realloc(m->duts, sizeof(Dut) * (size_t)(m->dutCount + 1));
	if (!duts) return E_MEMORY;
	m->duts = duts;
	Dut* d = &m->duts[m->dutCount];
	d->resourceString = Duplicate(resourceString);
	d->dutId = m->dutCount;
	m->dutCount++;
	return 0;
}

/* ---- Sequencer ---- */

/* afPt_VstSelfCalMode_t / afPt_VstSelfCalStatus_t values of the Common library. */
#define VSC_OFF 0
#define VSC_STATUS_PERFORMING 0
#define VSC_STATUS_COMPLETE 1

typedef void (*ProgressCallback)(unsigned done, unsigned total, void* userData);
typedef void (*SelfCalCallback)(int status, int errorCode, void* userData);

typedef struct {
	void* library;
	char* resourceString;
	int (*factoryCreate)(const char*, void**);
	int (*factoryDestroy)(void*);
	int (*createDutContext)(void*, int, void**);
	int (*createContext)(void*, const char*, int, void**);
	int (*close)(void*);
	int (*write)(void*, int, const void*, int);
	int (*writeMetaData)(void*, const char*, const char*);
	int (*updateStatus)(void*, AFBOOL, int, AFBOOL, int);
} ResultWriter;

typedef struct {
	Object o;
	pthread_t thread;
	int started;
	volatile int abort;
	int status;
	Node* plan;
	DutManager* dutManager;
	ResultWriter writer;
	void* retryControl;
	int stopOnFault, suppressRetryAfterStopOnFault;
	unsigned stopOnFaultThreshold, maxRetries, retryDelay;
	int selfCalMode, selfCalDone;
	double selfCalTempDelta;
	SelfCalCallback selfCalCallback;
	void* selfCalUserData;
	ProgressCallback progress;
	void* progressUserData;
	unsigned done, total;
	int timeLogging;
	double writingTime;
} Sequencer;

/* Loads "<base>.dll" as lib<base>.so from this library's folder, else the name as given. */
static void* OpenLibrary(const char* name)
{
	const char* base = name;
	for (const char* p = name; *p; p++)
		if (*p == '/' || *p == '\\') base = p + 1;
	int length = (int)strlen(base);
	if (length > 4 && strcasecmp(base + length - 4, ".dll") == 0) length -= 4;
	Dl_info info;
	if (dladdr((void*)OpenLibrary, &info) && info.dli_fname && strrchr(info.dli_fname, '/')) {
		char path[PATH_MAX];
		snprintf(path, sizeof(path), "%.*slib%.*s.so",
			(int)(strrchr(info.dli_fname, '/') - info.dli_fname + 1), info.dli_fname, length, base);
		void* h = dlopen(path, RTLD_NOW);
		if (h) return h;
	}
	return dlopen(name, RTLD_NOW);
}

static void UninstallWriter(ResultWriter* w)
{
	if (w->library) dlclose(w->library);
	free(w->resourceString);
	memset(w, 0, sizeof(*w));
}

/* Result writer calls; without a writer nothing is written. The time spent is logged. */
enum { CT_TEST_PLAN = 3, CT_TEST_GROUP = 4, CT_TEST_POINT = 5, CT_RESULT = 7, CT_RESULT_TYPE = 8, CT_VALUE = 9, CT_ARRAY = 10,
	CT_TRACE = 12 };

static void* Open(Sequencer* s, void* parent, const char* name, int type)
{
	void* context = NULL;
	double start = Now();
	if (s->writer.library && parent) s->writer.createContext(parent, name, type, &context);
	s->writingTime += Now() - start;
	return context;
}

static void Close(Sequencer* s, void* context)
{
	double start = Now();
	if (s->writer.library && context) s->writer.close(context);
	s->writingTime += Now() - start;
}

static void Meta(Sequencer* s, void* context, const char* name, const char* value)
{
	double start = Now();
	if (s->writer.library && context && value) s->writer.writeMetaData(context, name, value);
	s->writingTime += Now() - start;
}

static void Write(Sequencer* s, void* context, int valueType, const void* values, int count)
{
	double start = Now();
	if (s->writer.library && context) s->writer.write(context, valueType, values, count);
	s->writingTime += Now() - start;
}

/* ---- Execution ---- */

enum { RS_NOT_CHECKED = 0, RS_PASS = 1, RS_FAIL = 2, RS_ERROR = 3 };

/* Fail > Error > Pass > NotChecked. */
static int Merge(int a, int b)
{
	static const int rank[] = { 0, 1, 3, 2 };
	return rank[b] > rank[a] ? b : a;
}

static const char* StatusText(int status)
{
	return status == RS_PASS ? "pass" : status == RS_FAIL ? "fail" : status == RS_ERROR ? "error" : NULL;
}

typedef struct {
	Sequencer* s;
	int dutIndex;
	Dut* dut;
	unsigned faults;
	int stopped;      /* stop on fault reached */
	int errorCode;    /* DUT error code (QAlign callback, PSU, abort) */
} Run;

static int Halted(Run* r)
{
	return r->s->abort || r->stopped;
}

/* Sum of the numeric items of a value ("1.5", "True", "1,2,3"); text items count 0. */
static double NumericSum(const char* value)
{
	double sum = 0;
	char* copy = strdup(value);
	char* save = NULL;
	for (char* t = strtok_r(copy, ",", &save); t; t = strtok_r(NULL, ",", &save)) {
		while (*t == ' ') t++;
		char* end;
		double v = strtod(t, &end);
		if (end != t && *end == 0 && isfinite(v)) sum += v;
		else if (strcasecmp(t, "true") == 0) sum += 1;
	}
	free(copy);
	return sum;
}

/* The settings of a test point override its group's, by name. */
static const char* SettingInEffect(Node* group, Node* point, const char* name)
{
	for (Node* n = point ? point : group; n; n = (n == point) ? group : NULL)
		for (Setting* s = n->settings; s; s = s->next)
			if (strcmp(s->name, name) == 0) return s->value;
	return NULL;
}

/* A custom module's setting defaults count for the settings the plan does not hold. */
static double SettingsSum(Node* group, Node* point)
{
	double sum = 0;
	for (Node* n = group; n; n = (n == group) ? point : NULL)
		for (Setting* s = n->settings; s; s = s->next)
			if (n == point || !point || !SettingInEffect(NULL, point, s->name)) sum += NumericSum(s->value);
	for (Setting* s = group->defaults; s; s = s->next)
		if (!SettingInEffect(group, point, s->name)) sum += NumericSum(s->value);
	return sum;
}

/* The limit of a result type: the measurement's own, else (in a test point) the group's. */
static Limit* FindLimit(Measurement* m, Measurement* inherited, unsigned type)
{
	for (Limit* l = m->limits; l; l = l->next)
		if (l->resultType == type) return l;
	for (Limit* l = inherited ? inherited->limits : NULL; l; l = l->next)
		if (l->resultType == type) return l;
	return NULL;
}

static int ParseLimitValue(const char* text, double* value)
{
	char* end;
	while (*text == ' ') text++;
	if (strcasecmp(text, "true") == 0) { *value = 1; return 1; }
	if (strcasecmp(text, "false") == 0) { *value = 0; return 1; }
	*value = strtod(text, &end);
	return end != text && *end == 0;
}

/* The index-th comma-separated item of a list, or NULL. */
static char* Item(const char* list, int index)
{
	const char* p = list;
	for (int i = 0; i < index && p; i++) { p = strchr(p, ','); if (p) p++; }
	if (!p) return NULL;
	size_t n = strcspn(p, ",");
	char* item = strndup(p, n);
	return item;
}

static int ItemCount(const char* list)
{
	int n = 1;
	for (const char* p = list; *p; p++) if (*p == ',') n++;
	return n;
}

static int Equal(double a, double b)
{
	return fabs(a - b) <= 1e-9 * fmax(1.0, fmax(fabs(a), fabs(b)));
}

/* Checks one value against a limit whose values are the given texts. */
static int CheckValue(int comparison, double r, const char* low, const char* high, const char* target)
{
	double lo = 0, hi = 0, t = 0;
	if (isnan(r)) return RS_ERROR;
	switch (comparison) {
	case C_BOTH_LIMITS:
		if (!low || !high || !ParseLimitValue(low, &lo) || !ParseLimitValue(high, &hi)) return RS_ERROR;
		return (lo <= r && r <= hi) ? RS_PASS : RS_FAIL;
	case C_LOW_LIMIT:
		if (!low || !ParseLimitValue(low, &lo)) return RS_ERROR;
		return r >= lo ? RS_PASS : RS_FAIL;
	case C_HIGH_LIMIT:
		if (!high || !ParseLimitValue(high, &hi)) return RS_ERROR;
		return r <= hi ? RS_PASS : RS_FAIL;
	case C_MATCH_VALUE:
	case C_NO_MATCH_VALUE:
		if (!target || !ParseLimitValue(target, &t)) return RS_ERROR;
		return (Equal(r, t) == (comparison == C_MATCH_VALUE)) ? RS_PASS : RS_FAIL;
	}
	return RS_NOT_CHECKED;
}

/* The limit text of element i (item i of a CompareAgainstArray limit; i < 0: a single value). */
static char* LimitText(Limit* l, const char* text, int i)
{
	if (!text) return NULL;
	return (l->againstArray && i >= 0) ? Item(text, i) : strdup(text);
}

/* Checks element i of count against a limit (i < 0: a single value). */
static int CheckElement(Limit* l, double v, int i, int count)
{
	if (l->againstArray && i >= 0 && ((l->lowLimit && ItemCount(l->lowLimit) != count)
		|| (l->highLimit && ItemCount(l->highLimit) != count) || (l->targetValue && ItemCount(l->targetValue) != count)))
		return RS_ERROR;
	char* lo = LimitText(l, l->lowLimit, i);
	char* hi = LimitText(l, l->highLimit, i);
	char* tv = LimitText(l, l->targetValue, i);
	int status = CheckValue(l->comparison, v, lo, hi, tv);
	free(lo); free(hi); free(tv);
	return status;
}

static void WriteLimitMetaData(Sequencer* s, void* context, Limit* l, int absolute, int i)
{
	static const char* kinds[] = { NULL, "inclusive", "inclusive", "inclusive", "equal", "not equal" };
	char limitType[32];
	snprintf(limitType, sizeof(limitType), "%s%s", kinds[l->comparison], absolute ? ", absolute" : "");
	Meta(s, context, "limitType", limitType);
	char* lo = LimitText(l, l->lowLimit, i);
	char* hi = LimitText(l, l->highLimit, i);
	char* tv = LimitText(l, l->targetValue, i);
	if (l->comparison == C_BOTH_LIMITS || l->comparison == C_LOW_LIMIT) Meta(s, context, "lowLimit", lo);
	if (l->comparison == C_BOTH_LIMITS || l->comparison == C_HIGH_LIMIT) Meta(s, context, "highLimit", hi);
	if (l->comparison == C_MATCH_VALUE || l->comparison == C_NO_MATCH_VALUE) Meta(s, context, "targetValue", tv);
	free(lo); free(hi); free(tv);
}

/* A target that is neither a number nor True/False makes a text result, compared as text. */
static int IsTextTarget(Limit* l)
{
	double v;
	return l && (l->comparison == C_MATCH_VALUE || l->comparison == C_NO_MATCH_VALUE) && l->targetValue
		&& !ParseLimitValue(l->targetValue, &v);
}

static int IsBooleanTarget(Limit* l)
{
	return l && l->targetValue && (strcasecmp(l->targetValue, "true") == 0 || strcasecmp(l->targetValue, "false") == 0);
}

/* Elements of an array or indexed result: the items of a CompareAgainstArray limit, else n. */
static int Elements(Limit* l, int n)
{
	const char* list = (!l || !l->againstArray) ? NULL : l->targetValue ? l->targetValue : l->lowLimit ? l->lowLimit : l->highLimit;
	return list ? ItemCount(list) : n;
}

/* Writes a value on a context, checked against the limit: count >= 0 elements value + 0.1 k, or
   (count < 0) one value, element `element` of `total` of an indexed result (-1: none). */
static int WriteValue(Sequencer* s, void* context, int valueType, double value, int count, Limit* l, int absolute, int element, int total)
{
	int check = l && l->comparison != C_NONE;
	int status = RS_NOT_CHECKED;
	if (valueType == VT_STRING) {
		char text[64];
		snprintf(text, sizeof(text), "%g", value);
		Write(s, context, VT_STRING, text, -1);
		if (check) status = ((strcmp(text, l->targetValue) == 0) == (l->comparison == C_MATCH_VALUE)) ? RS_PASS : RS_FAIL;
	}
	else {
		int n = count < 0 ? 1 : count;
		void* values = malloc(sizeof(double) * (size_t)n);
		if (!values) return RS_ERROR;
		for (int k = 0; k < n; k++) {
			double v = value + 0.1 * k;
			if (valueType == VT_INT) v = ((int*)values)[k] = (int)lround(v);
			else if (valueType == VT_BOOLEAN) v = ((AFBOOL*)values)[k] = v > 0;
			else ((double*)values)[k] = v;
			if (check) status = Merge(status, CheckElement(l, absolute ? fabs(v) : v, count < 0 ? element : k, count < 0 ? total : count));
		}
		Write(s, context, valueType, values, count);
		free(values);
	}
	if (check) WriteLimitMetaData(s, context, l, absolute, count < 0 ? element : -1);
	return status;
}

/* A trace in a trace context: arrays x and y, x_k = k, y_k = value - ((k - 50) / 50)^2. */
static void WriteTrace(Sequencer* s, void* traceContext, double value)
{
	enum { POINTS = 101 };
	double x[POINTS], y[POINTS];
	for (int k = 0; k < POINTS; k++) {
		double d = (k - POINTS / 2) / (double)(POINTS / 2);
		x[k] = k;
		y[k] = value - d * d;
	}
	void* axis = Open(s, traceContext, "x", CT_ARRAY);
	Write(s, axis, VT_DOUBLE, x, POINTS);
	Close(s, axis);
	axis = Open(s, traceContext, "y", CT_ARRAY);
	Write(s, axis, VT_DOUBLE, y, POINTS);
	Close(s, axis);
}

static int WriteElement(Sequencer* s, void* context, Result* r, double value, int count, Limit* l, int absolute, int element, int total)
{
	if (!r->isTrace) return WriteValue(s, context, r->valueType, value, count, l, absolute, element, total);
	WriteTrace(s, context, value);
	return RS_NOT_CHECKED;
}

/* Writes one result type of one result and checks it; returns its status. A built-in result (r NULL)
   takes its kind from its limit. */
static int WriteResultType(Run* run, void* resultContext, unsigned type, const char* contextName, double L, int n, Limit* l, Result* r)
{
	Sequencer* s = run->s;
	double minX = L - 0.05 * (n - 1), maxX = L + 0.05 * (n - 1);
	double value;
	switch (type) {
	case 0x2: value = minX; break;
	case 0x8: value = (minX <= 0 && maxX >= 0) ? 0 : fmin(fabs(minX), fabs(maxX)); break;
	case 0x10: value = fmax(fabs(minX), fabs(maxX)); break;
	case 0x20: value = L; break;
	case 0x40: value = 0.1 * sqrt((n * (double)n - 1) / 12.0); break;
	case 0x100: value = minX > 0; break;
	default: value = maxX; break;
	}
	Result builtIn = { NULL, 0, 0, (type == 0x100 || IsBooleanTarget(l)) ? VT_BOOLEAN : IsTextTarget(l) ? VT_STRING : VT_DOUBLE, 0, 0, 0, NULL };
	builtIn.isArray = l && l->isArray && builtIn.valueType == VT_DOUBLE;
	if (!r) r = &builtIn;
	int absolute = type == RT_ABS_MIN_HOLD || type == RT_ABS_MAX_HOLD;
	int count = r->isArray ? Elements(l, n) : -1;
	int status = RS_NOT_CHECKED;
	void* context = Open(s, resultContext, contextName, CT_RESULT_TYPE);
	char text[64];
	snprintf(text, sizeof(text), "%d", n);
	Meta(s, context, "count", text);
	if (!r->indexes) {
		void* element = r->isTrace ? Open(s, context, r->name, CT_TRACE) : context;
		status = WriteElement(s, element, r, value, count, l, absolute, -1, -1);
		if (element != context) Close(s, element);
	}
	else {
		/* index contexts: rows, and for a second index columns within each row */
		int rows = r->indexes == 2 ? n : Elements(l, n), columns = r->indexes == 2 ? n : 1;
		int elementType = r->isTrace ? CT_TRACE : CT_VALUE;
		for (int i = 0; i < rows; i++) {
			snprintf(text, sizeof(text), "%d", i);
			void* row = Open(s, context, text, columns > 1 ? CT_VALUE : elementType);
			Meta(s, row, "index", text);
			for (int j = 0; j < columns; j++) {
				void* cell = row;
				if (r->indexes == 2) {
					snprintf(text, sizeof(text), "%d", j);
					cell = Open(s, row, text, elementType);
					Meta(s, cell, "index", text);
				}
				int k = i * columns + j;
				int elementStatus = WriteElement(s, cell, r, value + 0.1 * k, count, l, absolute, k, rows * columns);
				if (StatusText(elementStatus)) Meta(s, cell, "limitCheck", StatusText(elementStatus));
				status = Merge(status, elementStatus);
				if (cell != row) Close(s, cell);
			}
			Close(s, row);
		}
		if (l && l->comparison != C_NONE) WriteLimitMetaData(s, context, l, absolute, -1);
	}
	if (StatusText(status)) Meta(s, context, "limitCheck", StatusText(status));
	Close(s, context);
	return status;
}

/* "afPtUtil_miPsuCurrent" -> "PsuCurrent": the id without its enum prefix. */
static const char* ResultNameOf(const char* id)
{
	const char* p = strstr(id, "_mi");
	return p ? p + 3 : id;
}

/* Writes one result of a measurement with its enabled result types; returns its status. */
static int RunResult(Run* run, void* parentContext, Measurement* meas, Measurement* inherited, const char* name, unsigned types,
	Result* r, double L, int n)
{
	Sequencer* s = run->s;
	int status = RS_NOT_CHECKED;
	if (!types) return status;
	void* resultContext = Open(s, parentContext, name, CT_RESULT);
	for (int t = 0; t < RESULT_TYPE_COUNT; t++) {
		if (!(types & resultTypes[t].bit)) continue;
		Limit* l = FindLimit(meas, inherited, resultTypes[t].bit);
		if (l && strcmp(l->result, name) != 0) l = NULL;
		status = Merge(status, WriteResultType(run, resultContext, resultTypes[t].bit, resultTypes[t].context, L, n, l, r));
	}
	Close(s, resultContext);
	if (status == RS_FAIL || status == RS_ERROR) {
		run->faults++;
		if (s->stopOnFault && run->faults > s->stopOnFaultThreshold) run->stopped = 1;
	}
	return status;
}

static int RunMeasurements(Run* run, void* parentContext, Node* group, Node* point)
{
	Measurement* groupList = group->ownMeasurements ? group->measurements : NULL;
	Measurement* list = (point && point->ownMeasurements) ? point->measurements : groupList;
	double S = SettingsSum(group, point);
	const char* iterations = SettingInEffect(group, point, "IterationCount");
	int n = iterations ? atoi(iterations) : 1;
	if (n < 1) n = 1;
	int status = RS_NOT_CHECKED;
	int m = 0;
	for (Measurement* entry = list; entry && !Halted(run); entry = entry->next) {
		Measurement* meas = entry;
		Measurement* inherited = NULL;
		if (list != groupList)
			for (inherited = groupList; inherited && strcmp(inherited->id, meas->id) != 0;)
				inherited = inherited->next;
		if (meas->inherit) {
			if (!inherited || inherited->inherit) continue;
			meas = inherited;
			inherited = NULL;
		}
		m++;
		double L = S + m + 0.1 * run->dut->dutId;
		if (group->customType && group->customName) {
			/* a custom module's results of measurement afPtCustom_miMeas<N>: those of measurement id N */
			const char* p = strstr(meas->id, "_miMeas");
			int id = p ? atoi(p + 7) : -1, r = 0;
			for (Result* result = group->results; result && !Halted(run); result = result->next)
				if (result->measurementId == id)
					status = Merge(status, RunResult(run, parentContext, meas, inherited, result->name, meas->types & result->types, result, L + r++, n));
			continue;
		}
		/* the results: those the limits of the enabled result types name, in result type order */
		const char* names[RESULT_TYPE_COUNT];
		int nameCount = 0;
		for (int t = 0; t < RESULT_TYPE_COUNT; t++) {
			Limit* l = (meas->types & resultTypes[t].bit) ? FindLimit(meas, inherited, resultTypes[t].bit) : NULL;
			int known = 0;
			for (int i = 0; l && i < nameCount; i++) known |= strcmp(names[i], l->result) == 0;
			if (l && !known) names[nameCount++] = l->result;
		}
		if (nameCount == 0) names[nameCount++] = ResultNameOf(meas->id);
		for (int r = 0; r < nameCount && !Halted(run); r++)
			status = Merge(status, RunResult(run, parentContext, meas, inherited, names[r], meas->types, NULL, L + r, n));
	}
	return status;
}

static void Progress(Sequencer* s)
{
	s->done++;
	if (s->progress) s->progress(s->done, s->total, s->progressUserData);
}

static void WriteNodeStatus(Sequencer* s, void* context, int status)
{
	if (StatusText(status)) Meta(s, context, "limitCheck", StatusText(status));
}

static int RunPlan(Run* run, void* parentContext, Node* plan);

static int RunGroup(Run* run, void* parentContext, Node* group)
{
	Sequencer* s = run->s;
	int status = RS_NOT_CHECKED;
	void* context = Open(s, parentContext, group->name, CT_TEST_GROUP);
	Meta(s, context, "type", group->groupType);
	Meta(s, context, "customType", group->customType);
	Meta(s, context, "customName", group->customName);
	int points = 0;
	for (int i = 0; i < group->childCount && !Halted(run); i++) {
		Node* point = group->children[i];
		if (point->ignore) continue;
		points++;
		void* pointContext = Open(s, context, point->name, CT_TEST_POINT);
		int pointStatus = RunMeasurements(run, pointContext, group, point);
		WriteNodeStatus(s, pointContext, pointStatus);
		Close(s, pointContext);
		status = Merge(status, pointStatus);
		Progress(s);
	}
	if (points == 0 && !Halted(run)) {
		status = RunMeasurements(run, context, group, NULL);
		Progress(s);
	}
	/* QAlign: tell the caller the DUT's alignment is complete (the DUT stands for its QMSL handle) */
	if (group->qalign && !s->abort && strcmp(group->groupType, "QAlign") == 0 && !group->customType) {
		double start = Now();
		int rc = group->qalign(group->qalignResourceString, group, run->dutIndex, run->dut, group->qalignUserData);
		run->s->dutManager->dutControlTime += Now() - start;
		if (rc != 0) { run->errorCode = rc; status = Merge(status, RS_ERROR); }
	}
	WriteNodeStatus(s, context, status);
	Close(s, context);
	return status;
}

static int RunChild(Run* run, void* parentContext, Node* child)
{
	if (child->ignore) return RS_NOT_CHECKED;
	if (child->type == N_GROUP) return RunGroup(run, parentContext, child);
	Node* plan = Container(child);
	return plan->type == N_PLAN && !plan->ignore ? RunPlan(run, parentContext, plan) : RS_NOT_CHECKED;
}

static int RunPlan(Run* run, void* parentContext, Node* plan)
{
	int status = RS_NOT_CHECKED;
	void* context = Open(run->s, parentContext, plan->name, CT_TEST_PLAN);
	for (int i = 0; i < plan->childCount && !Halted(run); i++)
		status = Merge(status, RunChild(run, context, plan->children[i]));
	Close(run->s, context);
	return status;
}

/* Test groups and test points the walk reports progress for (one per DUT). */
static unsigned CountUnits(Node* n)
{
	if (n->ignore) return 0;
	if (n->type == N_GROUP) {
		unsigned points = 0;
		for (int i = 0; i < n->childCount; i++) points += !n->children[i]->ignore;
		return points ? points : 1;
	}
	unsigned count = 0;
	Node* plan = Container(n);
	if (plan != n && plan->ignore) return 0;
	for (int i = 0; i < plan->childCount; i++) count += CountUnits(plan->children[i]);
	return count;
}

/* Sleeps ms milliseconds unless aborted first. */
static void Delay(Sequencer* s, unsigned ms)
{
	for (unsigned waited = 0; waited < ms && !s->abort; waited += 10) {
		struct timespec t = { 0, 10 * 1000000L };
		nanosleep(&t, NULL);
	}
}

/* The DUT's serial number: its resource string with '_' for ':' and ';', else its DUT id. */
static const char* SerialNumber(Dut* d)
{
	static __thread char text[128];
	snprintf(text, sizeof(text), "%s", d->resourceString);
	for (char* p = text; *p; p++) if (*p == ':' || *p == ';') *p = '_';
	if (!*text) snprintf(text, sizeof(text), "%d", d->dutId);
	return text;
}

/* With Auto PSU Control on and a PSU control assigned, asks its library to switch the DUT's PSU on
   or off (no PSU is asked otherwise); a change not made ends the DUT with an error. */
static int SwitchPsu(Run* run, int on)
{
	DutManager* m = run->s->dutManager;
	Control* psu = Find(m->psu, K_CONTROL);
	if (!m->autoPsu || !psu) return 1;
	double start = Now();
	void* library = OpenLibrary(psu->dllPath);
	int (*setState)(const char*, int, int) = library ? (int (*)(const char*, int, int))dlsym(library, "PSUControl_SetPsuState") : NULL;
	int switched = setState && setState(psu->dllPath, run->dut->psuIndex, on);
	if (library) dlclose(library);
	m->dutControlTime += Now() - start;
	if (!switched) run->errorCode = E_PSU;
	return switched;
}

static void* Execute(void* argument)
{
	Sequencer* s = argument;
	DutManager* m = s->dutManager;
	void* factory = NULL;
	s->status = 0;
	/* The module temperature never moves here, so only the first run after the mode is set calibrates. */
	if (s->selfCalMode != VSC_OFF && !s->selfCalDone) {
		if (s->selfCalCallback) s->selfCalCallback(VSC_STATUS_PERFORMING, 0, s->selfCalUserData);
		s->selfCalDone = 1;
		if (s->selfCalCallback) s->selfCalCallback(VSC_STATUS_COMPLETE, 0, s->selfCalUserData);
	}
	if (s->writer.library) {
		double start = Now();
		if (s->writer.factoryCreate(s->writer.resourceString, &factory) < 0) factory = NULL, s->status = E_RW_CALL;
		s->writingTime += Now() - start;
	}
	unsigned units = CountUnits(s->plan);
	s->done = 0;
	s->total = units * (unsigned)m->dutCount;
	for (int d = 0; d < m->dutCount && !s->abort && s->status == 0; d++) {
		for (unsigned attempt = 0;; attempt++) {
			Run run = { s, d, &m->duts[d], 0, 0, 0 };
			void* dutContext = NULL;
			double start = Now();
			if (factory) s->writer.createDutContext(factory, d, &dutContext);
			s->writingTime += Now() - start;
			char text[256];
			if (attempt > 0) {
				snprintf(text, sizeof(text), "%u", attempt);
				Meta(s, dutContext, "retryCount", text);
			}
			snprintf(text, sizeof(text), "DutId:%d;SerialNumber:%s", run.dut->dutId, SerialNumber(run.dut));
			Meta(s, dutContext, "details", text);
			time_t now = time(NULL);
			struct tm local;
			localtime_r(&now, &local);
			strftime(text, sizeof(text), "%Y-%m-%d", &local);
			Meta(s, dutContext, "testDate", text);
			strftime(text, sizeof(text), "%H:%M:%S", &local);
			Meta(s, dutContext, "testTime", text);
			unsigned done = s->done;
			int powered = SwitchPsu(&run, 1);
			int status = !powered ? RS_ERROR : s->plan->ignore ? RS_NOT_CHECKED : RunPlan(&run, dutContext, s->plan);
			if (powered && !SwitchPsu(&run, 0)) status = Merge(status, RS_ERROR);
			if (s->abort) run.errorCode = E_ABORTED;
			else if (s->done != done + units) { s->done = done + units - 1; Progress(s); }  /* stopped on fault */
			start = Now();
			if (dutContext) {
				s->writer.updateStatus(dutContext, run.errorCode != 0, run.errorCode, 1, status);
				s->writer.close(dutContext);
			}
			s->writingTime += Now() - start;
			if (s->abort || (status != RS_FAIL && status != RS_ERROR) || attempt >= s->maxRetries
				|| (run.stopped && s->suppressRetryAfterStopOnFault)) break;
			s->total += units;
			Delay(s, s->retryDelay);
			if (s->abort) break;
		}
	}
	if (factory) {
		double start = Now();
		s->writer.factoryDestroy(factory);
		s->writingTime += Now() - start;
	}
	if (s->abort) s->status = E_ABORTED;
	return NULL;
}

static int Join(Sequencer* s)
{
	if (!s->started) return 0;
	pthread_join(s->thread, NULL);
	s->started = 0;
	return s->status;
}

/* ---- General ---- */

int afPtCore_GetErrorMessageLength(void* handle, int code, int* length)
{
	(void)handle;
	const char* text = ErrorText(code);
	if (!length) return E_ARGUMENT;
	if (!text) return E_INDEX;
	*length = (int)strlen(text);
	return 0;
}

int afPtCore_GetErrorMessage(void* handle, int code, char* buffer, int bufferLength)
{
	(void)handle;
	const char* text = ErrorText(code);
	if (!buffer) return E_ARGUMENT;
	if (!text) return E_INDEX;
	CopyText(text, buffer, bufferLength);
	return 0;
}

int afPtCore_ErrorLog_ErrorCount_Get(void* handle, int* count)
{
	ErrorLog* log = Find(handle, K_ERROR_LOG);
	if (!log) return E_HANDLE;
	if (!count) return E_ARGUMENT;
	*count = log->count;
	return 0;
}

int afPtCore_ErrorLog_GetErrorMessageLength(void* handle, int index, int* length)
{
	ErrorLog* log = Find(handle, K_ERROR_LOG);
	if (!log) return E_HANDLE;
	if (!length) return E_ARGUMENT;
	if (index < 0 || index >= log->count) return E_INDEX;
	*length = (int)strlen(log->messages[index]);
	return 0;
}

int afPtCore_ErrorLog_GetErrorMessage(void* handle, int index, char* buffer, int bufferLength)
{
	ErrorLog* log = Find(handle, K_ERROR_LOG);
	if (!log) return E_HANDLE;
	if (!buffer) return E_ARGUMENT;
	if (index < 0 || index >= log->count) return E_INDEX;
	CopyText(log->messages[index], buffer, bufferLength);
	return 0;
}

int afPtCore_DestroyObject(void* handle)
{
	if (!handle) return 0;
	if (!Unregister(handle)) return E_HANDLE;
	switch (((Object*)handle)->kind) {
	case K_SEQUENCER: {
		Sequencer* s = handle;
		s->abort = 1;
		Join(s);
		UninstallWriter(&s->writer);
		if (s->retryControl) dlclose(s->retryControl);
		free(s);
		break;
	}
	case K_PLAN: FreeNode(((Plan*)handle)->root); free(handle); break;
	case K_NODE_REF: free(handle); break;
	case K_ERROR_LOG: FreeErrorLog(handle); break;
	case K_DUT_MANAGER: {
		DutManager* m = handle;
		for (int i = 0; i < m->dutCount; i++) free(m->duts[i].resourceString);
		free(m->duts);
		free(m);
		break;
	}
	case K_CONTROL: free(((Control*)handle)->dllPath); free(handle); break;
	}
	return 0;
}

/* ---- Test plan ---- */

/* When the load fails, the errors are in a new error log returned through errorLog. */
int afPtCore_TestPlan_CreateFromXml(const char* fileName, void** testPlan, void** errorLog)
{
	if (!testPlan || !errorLog || !fileName) return E_ARGUMENT;
	ErrorLog* log = calloc(1, sizeof(ErrorLog));
	if (!log) return E_MEMORY;
	*testPlan = NULL;
	*errorLog = Register(log, K_ERROR_LOG);
	char path[PATH_MAX];
	snprintf(path, sizeof(path), "%s", fileName);
	for (char* p = path; *p; p++) if (*p == '\\') *p = '/';
	Node* root = ReadPlanFile(path, log, 0);
	if (!root) return E_PLAN_LOAD;
	afPtCore_DestroyObject(*errorLog);
	*errorLog = NULL;
	Plan* plan = calloc(1, sizeof(Plan));
	if (!plan) { FreeNode(root); return E_MEMORY; }
	plan->root = root;
	*testPlan = Register(plan, K_PLAN);
	return 0;
}

/* Writes the plan as read (mode 255: everything). */
int afPtCore_TestPlan_WriteToXmlWithMode(void* testPlan, const char* fileName, unsigned mode)
{
	(void)mode;
	Plan* plan = Find(testPlan, K_PLAN);
	if (!plan) return E_HANDLE;
	if (!fileName) return E_ARGUMENT;
	return xmlSaveFormatFileEnc(fileName, plan->root->document, "utf-8", 1) < 0 ? E_PLAN_SAVE : 0;
}

static int NewNodeRef(Node* n, void** nodeHandle)
{
	NodeRef* ref = calloc(1, sizeof(NodeRef));
	if (!ref) return E_MEMORY;
	ref->node = n;
	*nodeHandle = Register(ref, K_NODE_REF);
	return 0;
}

/* Every child counts, ignored ones included. */
int afPtCore_TestPlan_GetTestNodeByIndex(void* parent, unsigned index, void** nodeHandle)
{
	Node* n = AsNode(parent);
	if (!n) return E_HANDLE;
	if (!nodeHandle) return E_ARGUMENT;
	n = Container(n);
	if (index >= (unsigned)n->childCount) return E_INDEX;
	return NewNodeRef(n->children[index], nodeHandle);
}

/* The callback belongs to the plan node; a NULL callback uninstalls it. */
int afPtQAlign_DutAlignmentCompleteCallback_Install(void* node, QAlignCallback callback, void* userData, const char* resourceString)
{
	Node* n = AsNode(node);
	if (!n || n->type != N_GROUP) return E_HANDLE;
	n->qalign = callback;
	n->qalignUserData = userData;
	free(n->qalignResourceString);
	n->qalignResourceString = Duplicate(resourceString);
	return 0;
}

/* ---- Sequencer functions ---- */

#define SEQUENCER(h) Sequencer* s = Find(h, K_SEQUENCER); if (!s) return E_HANDLE
#define SET(object, function, type, field) int function(void* handle, type value) { object(handle); p->field = value; return 0; }
#define SEQUENCER_P(h) SEQUENCER(h); Sequencer* p = s

/* The DUT stops after more than StopOnFault_Threshold failed results; a failed DUT run is run
   again up to MaxRetries times, RetryDelay milliseconds later. */
SET(SEQUENCER_P, afPtCore_Sequencer_StopOnFault_Enabled_Set, AFBOOL, stopOnFault)
SET(SEQUENCER_P, afPtCore_Sequencer_StopOnFault_Threshold_Set, unsigned, stopOnFaultThreshold)
SET(SEQUENCER_P, afPtCore_Sequencer_MaxRetries_Set, unsigned, maxRetries)
SET(SEQUENCER_P, afPtCore_Sequencer_RetryDelay_Set, unsigned, retryDelay)
SET(SEQUENCER_P, afPtCore_Sequencer_SuppressRetryAfterStopOnFault_Set, AFBOOL, suppressRetryAfterStopOnFault)
SET(SEQUENCER_P, afPtCore_Sequencer_VstSelfCal_TempDelta_Set, double, selfCalTempDelta)

int afPtCore_Sequencer_Create(void** sequencer)
{
	if (!sequencer) return E_ARGUMENT;
	Sequencer* s = calloc(1, sizeof(Sequencer));
	if (!s) return E_MEMORY;
	s->stopOnFaultThreshold = UINT_MAX;
	*sequencer = Register(s, K_SEQUENCER);
	return 0;
}

int afPtCore_Sequencer_Execute(void* handle, void* testPlan, void* dutManager)
{
	SEQUENCER(handle);
	Plan* plan = Find(testPlan, K_PLAN);
	DutManager* m = Find(dutManager, K_DUT_MANAGER);
	if (!plan) return E_NO_PLAN;
	if (!m) return E_NO_DUT_MANAGER;
	if (s->started) {
		if (pthread_tryjoin_np(s->thread, NULL) != 0) return E_BUSY;
		s->started = 0;
	}
	if (m->dutCount == 0) return E_NO_DUTS;
	if (!m->commsOpen) return E_NO_COMMS;
	s->plan = plan->root;
	s->dutManager = m;
	s->abort = 0;
	if (pthread_create(&s->thread, NULL, Execute, s) != 0) return E_THREAD;
	s->started = 1;
	return 0;
}

/* Blocks until the run ends; returns its status (-64 when aborted). */
int afPtCore_Sequencer_WaitForExecutionToComplete(void* handle)
{
	SEQUENCER(handle);
	return Join(s);
}

int afPtCore_Sequencer_Abort(void* handle)
{
	SEQUENCER(handle);
	s->abort = 1;
	return 0;
}

int afPtCore_Sequencer_ResultWritingTimeLoggingState_Set(void* handle, AFBOOL state)
{
	SEQUENCER(handle);
	s->timeLogging = state;
	if (state) s->writingTime = 0;
	return 0;
}

int afPtCore_Sequencer_ElapsedResultsWritingTime_Get(void* handle, double* seconds)
{
	SEQUENCER(handle);
	if (!seconds) return E_ARGUMENT;
	*seconds = s->timeLogging ? s->writingTime : 0;
	return 0;
}

int afPtCore_Sequencer_InstallProgressCallback(void* handle, ProgressCallback callback, void* userData)
{
	SEQUENCER(handle);
	s->progress = callback;
	s->progressUserData = userData;
	return 0;
}

/* No instrument is measured (see the top), so the instruments and the PSU delays and retries below
   have no effect: the functions only check their handle. */
#define ACCEPT(object, function, ...) int function(void* handle, __VA_ARGS__) { object(handle); return 0; }

ACCEPT(SEQUENCER, afPtCore_Sequencer_AssignDigitizerByResource, const char* resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd)
ACCEPT(SEQUENCER, afPtCore_Sequencer_AssignSigGenByResource, const char* resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd)

int afPtCore_Sequencer_UnassignDigitizer(void* handle)
{
	SEQUENCER(handle);
	return 0;
}

int afPtCore_Sequencer_UnassignSigGen(void* handle)
{
	SEQUENCER(handle);
	return 0;
}

/* Loads the result writer library ("<base>.dll" -> lib<base>.so beside this library). */
int afPtCore_Sequencer_InstallResultWriter(void* handle, const char* dllName, const char* resourceString)
{
	SEQUENCER(handle);
	if (!dllName) return E_ARGUMENT;
	if (s->started) return E_BUSY;
	ResultWriter w;
	memset(&w, 0, sizeof(w));
	w.library = OpenLibrary(dllName);
	if (!w.library) return E_RW_LOAD;
	*(void**)&w.factoryCreate = dlsym(w.library, "afPtResultWriter_Factory_Create");
	*(void**)&w.factoryDestroy = dlsym(w.library, "afPtResultWriter_Factory_Destroy");
	*(void**)&w.createDutContext = dlsym(w.library, "afPtResultWriter_Factory_CreateDutContext");
	*(void**)&w.createContext = dlsym(w.library, "afPtResultWriter_Context_Create");
	*(void**)&w.close = dlsym(w.library, "afPtResultWriter_Context_Close");
	*(void**)&w.write = dlsym(w.library, "afPtResultWriter_Context_Write");
	*(void**)&w.writeMetaData = dlsym(w.library, "afPtResultWriter_Context_WriteMetaData");
	*(void**)&w.updateStatus = dlsym(w.library, "afPtResultWriter_Context_UpdateStatus");
	if (!w.factoryCreate || !w.factoryDestroy || !w.createDutContext || !w.createContext || !w.close
		|| !w.write || !w.writeMetaData || !w.updateStatus) {
		dlclose(w.library);
		return E_RW_ENTRY;
	}
	w.resourceString = Duplicate(resourceString);
	UninstallWriter(&s->writer);
	s->writer = w;
	return 0;
}

int afPtCore_Sequencer_UninstallResultWriter(void* handle)
{
	SEQUENCER(handle);
	if (s->started) return E_BUSY;
	UninstallWriter(&s->writer);
	return 0;
}

int afPtCore_Sequencer_InstallRetryControl(void* handle, const char* retryControlDllName, const char* retryControlInitString)
{
	SEQUENCER(handle);
	(void)retryControlInitString;
	if (!retryControlDllName) return E_ARGUMENT;
	void* library = OpenLibrary(retryControlDllName);
	if (!library) return E_RC_LOAD;
	if (s->retryControl) dlclose(s->retryControl);
	s->retryControl = library;
	return 0;
}

int afPtCore_Sequencer_UninstallRetryControl(void* handle)
{
	SEQUENCER(handle);
	if (s->retryControl) dlclose(s->retryControl);
	s->retryControl = NULL;
	return 0;
}

int afPtCore_Sequencer_VstSelfCal_Mode_Set(void* handle, int mode)
{
	SEQUENCER(handle);
	s->selfCalMode = mode;
	s->selfCalDone = 0;
	return 0;
}

int afPtCore_Sequencer_VstSelfCal_InstallStatusCallback(void* handle, SelfCalCallback callback, void* userData)
{
	SEQUENCER(handle);
	s->selfCalCallback = callback;
	s->selfCalUserData = userData;
	return 0;
}

/* ---- Instrument controls and DUT manager functions ---- */

int afPtCore_ConnectionControl_Create(const char* dllPath, const char* resourceString, void** handle)
{
	return CreateControl(handle);
}

int afPtCore_PSUControl_Create(const char* dllPath, const char* resourceString, void** handle)
{
	int rc = CreateControl(handle);
	if (rc == 0) ((Control*)*handle)->dllPath = Duplicate(dllPath);
	return rc;
}

int afPtCore_SwitchControl_Create(const char* dllPath, const char* resourceString, void** handle)
{
	return CreateControl(handle);
}

#define DUT_MANAGER(h) DutManager* m = Find(h, K_DUT_MANAGER); if (!m) return E_HANDLE
#define DUT_MANAGER_P(h) DUT_MANAGER(h); DutManager* p = m

SET(DUT_MANAGER_P, afPtCore_DutManager_DccListModeAddressSource_Set, int, addressSource)
ACCEPT(DUT_MANAGER, afPtCore_DutManager_DeviceDllPath_Set, const char* deviceDllPath)
SET(DUT_MANAGER_P, afPtCore_DutManager_AutoPSUControlState_Set, AFBOOL, autoPsu)
ACCEPT(DUT_MANAGER, afPtCore_DutManager_PSUOnDelay_Set, unsigned milliseconds)
ACCEPT(DUT_MANAGER, afPtCore_DutManager_PSUOnCommsRetryCount_Set, unsigned count)
ACCEPT(DUT_MANAGER, afPtCore_DutManager_PSUOnCommsRetryDelay_Set, unsigned milliseconds)

int afPtCore_DutManager_Create(void** handle)
{
	if (!handle) return E_ARGUMENT;
	DutManager* m = calloc(1, sizeof(DutManager));
	if (!m) return E_MEMORY;
	*handle = Register(m, K_DUT_MANAGER);
	return 0;
}

int afPtCore_DutManager_CreateMultiPortDeviceOnPortsByIndex(void* handle, int numPorts, const int* dccPortIndex,
	const int* devicePortIndex, const int* devicePortType, const char* deviceResourceString)
{
	DUT_MANAGER(handle);
	if (numPorts < 0 || (numPorts > 0 && (!dccPortIndex || !devicePortIndex || !devicePortType))) return E_PORTS;
	for (int i = 0; i < numPorts; i++)
		if (dccPortIndex[i] < 0 || devicePortIndex[i] < 0) return E_PORTS;
	return AddDut(m, deviceResourceString);
}

int afPtCore_DutManager_CreateMultiPortDeviceOnPortsByName(void* handle, int numPorts, const char** dccPortName,
	const int* devicePortIndex, const int* devicePortType, const char* deviceResourceString)
{
	DUT_MANAGER(handle);
	if (numPorts < 0 || (numPorts > 0 && (!dccPortName || !devicePortIndex || !devicePortType))) return E_PORTS;
	for (int i = 0; i < numPorts; i++)
		if (!dccPortName[i] || !*dccPortName[i] || devicePortIndex[i] < 0) return E_PORTS;
	return AddDut(m, deviceResourceString);
}

/* Opens communication with the DUTs; a second call closes first. */
int afPtCore_DutManager_InitComms(void* handle)
{
	DUT_MANAGER(handle);
	if (!m->dcc) return E_NO_DCC;
	if (m->dutCount == 0) return E_NO_DUTS;
	m->commsOpen = 1;
	return 0;
}

int afPtCore_DutManager_CloseComms(void* handle)
{
	DUT_MANAGER(handle);
	m->commsOpen = 0;
	return 0;
}

int afPtCore_DutManager_AssignDeviceConnectionCtrlByInstance(void* handle, void* dcc)
{
	DUT_MANAGER(handle);
	if (!Find(dcc, K_CONTROL)) return E_HANDLE;
	m->dcc = dcc;
	return 0;
}

int afPtCore_DutManager_AssignPSUControlByInstance(void* handle, void* psu)
{
	DUT_MANAGER(handle);
	if (!Find(psu, K_CONTROL)) return E_HANDLE;
	m->psu = psu;
	return 0;
}

int afPtCore_DutManager_UnassignPSUControl(void* handle, void** psu)
{
	DUT_MANAGER(handle);
	if (psu) *psu = m->psu;
	m->psu = NULL;
	return 0;
}

int afPtCore_DutManager_PSUIndex_Set(void* handle, int dutIndex, int psuIndex)
{
	DUT_MANAGER(handle);
	if (dutIndex < 0 || dutIndex >= m->dutCount) return E_DUT_INDEX;
	m->duts[dutIndex].psuIndex = psuIndex;
	return 0;
}

int afPtCore_DutManager_DutId_Set(void* handle, int dutIndex, int dutId)
{
	DUT_MANAGER(handle);
	if (dutIndex < 0 || dutIndex >= m->dutCount) return E_DUT_INDEX;
	m->duts[dutIndex].dutId = dutId;
	return 0;
}

int afPtCore_DutManager_DutControlTimeLoggingState_Set(void* handle, AFBOOL state)
{
	DUT_MANAGER(handle);
	m->timeLogging = state;
	if (state) m->dutControlTime = 0;
	return 0;
}

int afPtCore_DutManager_ElapsedDutControlTime_Get(void* handle, double* seconds)
{
	DUT_MANAGER(handle);
	if (!seconds) return E_ARGUMENT;
	*seconds = m->timeLogging ? m->dutControlTime : 0;
	return 0;
}

int afPtCore_DutManager_AssignSwitchControlByInstance(void* handle, void* switchControl)
{
	DUT_MANAGER(handle);
	if (!Find(switchControl, K_CONTROL)) return E_HANDLE;
	m->switchControl = switchControl;
	return 0;
}

int afPtCore_DutManager_UnassignSwitchControl(void* handle, void** switchControl)
{
	DUT_MANAGER(handle);
	if (switchControl) *switchControl = m->switchControl;
	m->switchControl = NULL;
	return 0;
}

