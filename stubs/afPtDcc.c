/*
 * Stand-in for the DUT connection control (DCC) library, a device library that cannot be had here.
 * Configured as afPtDcc.dll (loaded as libafPtDcc.so); used by loss calibration (DccLoader/Dcc).
 *
 * Resource string: "<port map>[;...][;<calibration file>]".
 *   <port map>  DUT port names separated by ',' (one DUT port per name); the DCC also has one
 *               generator port "RF In" and one digitizer port "RF Out".
 *   last field  when it names a readable file, that calibration or template file is loaded.
 * Calibration: the stand-in has no instruments, so the loss it measures on a path is the sum of the
 * losses the program declares on it (handler if installed, else fixed loss), taken at every
 * calibration point: loss = calibrated DUT port loss + uncalibrated DUT port loss + RF In loss
 * (downlink) or RF Out loss (uplink). Files are plain XML:
 *   <DccCalibration>
 *     <CalPoints modulation="WLAN" direction="Uplink" enabledPorts="1,0,1">
 *       <Point frequency="2.4e9" reference="0.5" offset="0.1">   (a template point has no data)
 *         <Port index="0" loss="3.2" uncalibratedLoss="1.2"/>
 *       </Point>
 *     </CalPoints>
 *   </DccCalibration>
 */
#define _GNU_SOURCE
#include <locale.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MAX_PORTS 64
#define NMOD 10
#define NAME_LEN 50

enum { eInvalidHandle = -100000, eInvalidPort = -100001, eInvalidPortType = -100002, eInvalidBufferSize = -100003,
	eFailAllocMem = -100009, eInvalidMemAddress = -100010, eInvalidModType = -100012, eNoCalDataForDirection = -100019,
	eNoCalDataForPort = -100020, eFailedToReadCalibrationData = -100023, eInvalidCalibrationData = -100024,
	eTooManyPortsInCalibrationFile = -100029, eInvalidConfigData = -100033 };
enum { eInvalidDirection = -200000, eNoSigGen = -200001, eNoDigitizer = -200002, eNoDeviceToDevicePromptCallback = -200003,
	eNoDeviceToPortPromptCallback = -200004, eCannotWriteFile = -200018, eCalibrationAbortedOnRequest = -200026 };
enum { dtSigGen, dtDigitizer };
enum { ptDutPort, ptGeneratorPort, ptDigitizerPort };
enum { Uplink, Downlink };

static const char *modNames[NMOD] = { "GSM", "EDGE", "UMTS", "CW", "LteUplink", "WLAN", "Bluetooth", "DECT", "LteDownlink", "UmtsDownlink" };
static const char *dirNames[2] = { "Uplink", "Downlink" };

typedef double (*loss_cb)(void *ud, double frequency);
typedef void (*d2d_cb)(void *ud, int first, int second);
typedef void (*d2p_cb)(void *ud, int device, int portType, unsigned short port);
typedef int (*ready_cb)(void *ud);

/* A loss or offset: a fixed value, or a handler when one is installed. */
typedef struct { double fixed; loss_cb cb; void *ud; } source_t;

typedef struct {
	double frequency, reference, offset;
	int measured;
	double loss[MAX_PORTS], uncal[MAX_PORTS];
	unsigned char has[MAX_PORTS];
} point_t;

typedef struct { int nPorts; int enabled[MAX_PORTS]; int nPts; point_t *pts; } group_t;

typedef struct {
	int nDut;
	char dutNames[MAX_PORTS][NAME_LEN];
	int sigGen, digitizer;
	d2d_cb d2d; void *d2dUd;
	d2p_cb d2p; void *d2pUd;
	ready_cb ready; void *readyUd;
	source_t reference, rfIn, rfOut, sigGenOffset, digitizerOffset, uncal[MAX_PORTS], cal[MAX_PORTS];
	group_t groups[NMOD][2];
} dcc_t;

static double value(const source_t *s, double f) { return s->cb ? s->cb(s->ud, f) : s->fixed; }

static void clearGroup(group_t *g) { free(g->pts); memset(g, 0, sizeof *g); }

static void clearAll(dcc_t *d)
{
	for (int m = 0; m < NMOD; m++)
		clearGroup(&d->groups[m][0]), clearGroup(&d->groups[m][1]);
}

static point_t *addPoint(group_t *g, double f)
{
	point_t *pts = realloc(g->pts, (g->nPts + 1) * sizeof *pts);
	if (!pts)
		return NULL;
	g->pts = pts;
	memset(&pts[g->nPts], 0, sizeof *pts);
	pts[g->nPts].frequency = f;
	return &pts[g->nPts++];
}

static int lookup(const char **names, int n, const char *s)
{
	for (int i = 0; s && i < n; i++)
		if (!strcmp(names[i], s))
			return i;
	return -1;
}

/* Copies the value of attribute name from an XML line into out. */
static const char *attr(const char *line, const char *name, char *out, size_t n)
{
	char key[40];
	snprintf(key, sizeof key, " %s=\"", name);
	const char *p = strstr(line, key);
	if (!p)
		return NULL;
	p += strlen(key);
	size_t i = 0;
	while (*p && *p != '"' && i + 1 < n)
		out[i++] = *p++;
	out[i] = 0;
	return out;
}

static int attrDouble(const char *line, const char *name, double *v)
{
	char buf[64], *end;
	if (!attr(line, name, buf, sizeof buf))
		return 0;
	*v = strtod(buf, &end);
	return end != buf;
}

static int load(dcc_t *d, const char *file)
{
	FILE *f = fopen(file, "r");
	if (!f)
		return eFailedToReadCalibrationData;
	char line[4096], buf[512];
	group_t *g = NULL;
	point_t *pt = NULL;
	int root = 0, status = 0;
	while (!status && fgets(line, sizeof line, f)) {
		if (strstr(line, "<DccCalibration")) {
			root = 1;
		} else if (strstr(line, "<CalPoints")) {
			int m = lookup(modNames, NMOD, attr(line, "modulation", buf, sizeof buf));
			int dir = lookup(dirNames, 2, attr(line, "direction", buf, sizeof buf));
			if (m < 0 || dir < 0 || !attr(line, "enabledPorts", buf, sizeof buf)) {
				status = eInvalidCalibrationData;
				break;
			}
			g = &d->groups[m][dir];
			clearGroup(g);
			pt = NULL;
			char *save;
			for (char *tok = strtok_r(buf, ",", &save); tok; tok = strtok_r(NULL, ",", &save)) {
				if (g->nPorts >= d->nDut) {
					status = eTooManyPortsInCalibrationFile;
					break;
				}
				g->enabled[g->nPorts++] = atoi(tok);
			}
		} else if (strstr(line, "<Point")) {
			double freq;
			if (!g || !attrDouble(line, "frequency", &freq)) {
				status = eInvalidCalibrationData;
			} else if (!(pt = addPoint(g, freq))) {
				status = eFailAllocMem;
			} else {
				pt->measured = attrDouble(line, "reference", &pt->reference) && attrDouble(line, "offset", &pt->offset);
			}
		} else if (strstr(line, "<Port")) {
			double index, loss, uncal;
			if (!pt || !attrDouble(line, "index", &index) || !attrDouble(line, "loss", &loss)
				|| !attrDouble(line, "uncalibratedLoss", &uncal) || index < 0 || index >= d->nDut) {
				status = eInvalidCalibrationData;
			} else {
				pt->loss[(int)index] = loss;
				pt->uncal[(int)index] = uncal;
				pt->has[(int)index] = 1;
			}
		}
	}
	fclose(f);
	if (!status && !root)
		status = eInvalidCalibrationData;
	return status;
}

/* Runs f with the C numeric locale, so files read and write '.' decimals whatever the process locale. */
static int inCLocale(int (*f)(dcc_t *, const char *), dcc_t *d, const char *file)
{
	locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
	locale_t old = uselocale(c);
	int status = f(d, file);
	uselocale(old);
	freelocale(c);
	return status;
}

int afPtDcc_Create(const char *rs, void **h)
{
	if (!h)
		return eInvalidMemAddress;
	if (!rs)
		return eInvalidConfigData;
	dcc_t *d = calloc(1, sizeof *d);
	if (!d)
		return eFailAllocMem;
	size_t mapLen = strcspn(rs, ";");
	const char *p = rs;
	while (p < rs + mapLen) {
		size_t n = strcspn(p, ",;");
		while (n && *p == ' ')
			p++, n--;
		while (n && p[n - 1] == ' ')
			n--;
		if (n == 0 || n >= NAME_LEN || d->nDut >= MAX_PORTS) {
			free(d);
			return eInvalidConfigData;
		}
		memcpy(d->dutNames[d->nDut++], p, n);
		p += strcspn(p, ",;");
		if (*p == ',')
			p++;
	}
	if (d->nDut == 0) {
		free(d);
		return eInvalidConfigData;
	}
	const char *last = strrchr(rs, ';');
	if (last && last[1] && access(last + 1, R_OK) == 0) {
		int status = inCLocale(load, d, last + 1);
		if (status < 0) {
			clearAll(d);
			free(d);
			return status;
		}
	}
	*h = d;
	return 0;
}

int afPtDcc_Destroy(void *h)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	clearAll(d);
	free(d);
	return 0;
}

int afPtDcc_PortCount_Get(void *h, unsigned short portType, unsigned short *count)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	if (!count)
		return eInvalidMemAddress;
	if (portType > ptDigitizerPort)
		return eInvalidPortType;
	*count = portType == ptDutPort ? d->nDut : 1;
	return 0;
}

int afPtDcc_PortName_Get(void *h, unsigned short portType, unsigned short idx, char *buf, unsigned short len)
{
	dcc_t *d = h;
	unsigned short count;
	int status = afPtDcc_PortCount_Get(h, portType, &count);
	if (status < 0)
		return status;
	if (idx >= count)
		return eInvalidPort;
	const char *name = portType == ptDutPort ? d->dutNames[idx] : portType == ptGeneratorPort ? "RF In" : "RF Out";
	if (!buf || strlen(name) >= len)
		return eInvalidBufferSize;
	strcpy(buf, name);
	return 0;
}

int afPtDccCal_Calibration_AssignDigitizerByResource(void *h, const char *rs, int freqStdIsInternal, int terminateFreqStd)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	d->digitizer = rs != NULL;
	return d->digitizer ? 0 : eNoDigitizer;
}

int afPtDccCal_Calibration_AssignSigGenByResource(void *h, const char *rs, int freqStdIsInternal, int terminateFreqStd)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	d->sigGen = rs != NULL;
	return d->sigGen ? 0 : eNoSigGen;
}

int afPtDccCal_Calibration_UnassignDigitizer(void *h)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	if (!d->digitizer)
		return eNoDigitizer;
	d->digitizer = 0;
	return 0;
}

int afPtDccCal_Calibration_UnassignSigGen(void *h)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	if (!d->sigGen)
		return eNoSigGen;
	d->sigGen = 0;
	return 0;
}

int afPtDccCal_Calibration_InstallDeviceToDeviceCallback(void *h, d2d_cb cb, void *ud)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	d->d2d = cb;
	d->d2dUd = ud;
	return 0;
}

int afPtDccCal_Calibration_InstallDeviceToPortCallback(void *h, d2p_cb cb, void *ud)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	d->d2p = cb;
	d->d2pUd = ud;
	return 0;
}

int afPtDccCal_Calibration_InstallReadyToMeasureCallback(void *h, ready_cb cb, void *ud)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	d->ready = cb;
	d->readyUd = ud;
	return 0;
}

int afPtDccCal_Calibration_SetCalPoints(void *h, int modType, int direction, const int *dutPortsEnabled, int nPorts,
	const double *freqs, int nFreqs)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	if (modType < 0 || modType >= NMOD)
		return eInvalidModType;
	if (direction != Uplink && direction != Downlink)
		return eInvalidDirection;
	if (nPorts < 0 || nPorts > d->nDut)
		return eInvalidPort;
	if (nFreqs < 0 || (nPorts && !dutPortsEnabled) || (nFreqs && !freqs))
		return eInvalidMemAddress;
	group_t *g = &d->groups[modType][direction];
	clearGroup(g);
	g->nPorts = nPorts;
	for (int p = 0; p < nPorts; p++)
		g->enabled[p] = dutPortsEnabled[p];
	for (int i = 0; i < nFreqs; i++)
		if (!addPoint(g, freqs[i]))
			return eFailAllocMem;
	return 0;
}

int afPtDccCal_Calibration_ClearAllCalPoints(void *h)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	clearAll(d);
	return 0;
}

static int setFixed(void *h, size_t source, double v)
{
	if (!h)
		return eInvalidHandle;
	((source_t *)((char *)h + source))->fixed = v;
	return 0;
}

static int setHandler(void *h, size_t source, loss_cb cb, void *ud)
{
	if (!h)
		return eInvalidHandle;
	source_t *s = (source_t *)((char *)h + source);
	s->cb = cb;
	s->ud = ud;
	return 0;
}

#define AT(field) offsetof(dcc_t, field)
int afPtDccCal_Calibration_Reference_FixedLoss_Set(void *h, double loss) { return setFixed(h, AT(reference), loss); }
int afPtDccCal_Calibration_Reference_LossHandlerInstall(void *h, loss_cb cb, void *ud) { return setHandler(h, AT(reference), cb, ud); }
int afPtDccCal_Calibration_CalibratedRFInPortLosses_FixedLoss_Set(void *h, double loss) { return setFixed(h, AT(rfIn), loss); }
int afPtDccCal_Calibration_CalibratedRFInPortLosses_LossHandlerInstall(void *h, loss_cb cb, void *ud) { return setHandler(h, AT(rfIn), cb, ud); }
int afPtDccCal_Calibration_CalibratedRFOutPortLosses_FixedLoss_Set(void *h, double loss) { return setFixed(h, AT(rfOut), loss); }
int afPtDccCal_Calibration_CalibratedRFOutPortLosses_LossHandlerInstall(void *h, loss_cb cb, void *ud) { return setHandler(h, AT(rfOut), cb, ud); }
int afPtDccCal_Calibration_UncalibratedSigGenSystemOffset_FixedOffset_Set(void *h, double offset) { return setFixed(h, AT(sigGenOffset), offset); }
int afPtDccCal_Calibration_UncalibratedSigGenSystemOffset_OffsetHandlerInstall(void *h, loss_cb cb, void *ud) { return setHandler(h, AT(sigGenOffset), cb, ud); }
int afPtDccCal_Calibration_UncalibratedDigitizerSystemOffset_FixedOffset_Set(void *h, double offset) { return setFixed(h, AT(digitizerOffset), offset); }
int afPtDccCal_Calibration_UncalibratedDigitizerSystemOffset_OffsetHandlerInstall(void *h, loss_cb cb, void *ud) { return setHandler(h, AT(digitizerOffset), cb, ud); }

/* Per DUT port losses: the port must exist. */
static size_t dutPort(void *h, int calibrated, unsigned short port, int *status)
{
	*status = !h ? eInvalidHandle : port >= ((dcc_t *)h)->nDut ? eInvalidPort : 0;
	return (calibrated ? AT(cal) : AT(uncal)) + port * sizeof(source_t);
}

int afPtDccCal_Calibration_UncalibratedDutPortLosses_FixedLoss_Set(void *h, unsigned short port, double loss)
{
	int status;
	size_t s = dutPort(h, 0, port, &status);
	return status ? status : setFixed(h, s, loss);
}

int afPtDccCal_Calibration_UncalibratedDutPortLosses_LossHandlerInstall(void *h, unsigned short port, loss_cb cb, void *ud)
{
	int status;
	size_t s = dutPort(h, 0, port, &status);
	return status ? status : setHandler(h, s, cb, ud);
}

int afPtDccCal_Calibration_CalibratedDutPortLosses_FixedLoss_Set(void *h, unsigned short port, double loss)
{
	int status;
	size_t s = dutPort(h, 1, port, &status);
	return status ? status : setFixed(h, s, loss);
}

int afPtDccCal_Calibration_CalibratedDutPortLosses_LossHandlerInstall(void *h, unsigned short port, loss_cb cb, void *ud)
{
	int status;
	size_t s = dutPort(h, 1, port, &status);
	return status ? status : setHandler(h, s, cb, ud);
}

/* Asks the operator (through the program) whether to measure now; 0 from the callback means cancel. */
static int readyToMeasure(dcc_t *d)
{
	return d->ready && d->ready(d->readyUd) == 0 ? eCalibrationAbortedOnRequest : 0;
}

static int portUsed(dcc_t *d, int dir, int port)
{
	for (int m = 0; m < NMOD; m++) {
		group_t *g = &d->groups[m][dir];
		if (g->nPts && port < g->nPorts && g->enabled[port])
			return 1;
	}
	return 0;
}

int afPtDccCal_Calibration_Execute(void *h)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	if (!d->sigGen)
		return eNoSigGen;
	if (!d->digitizer)
		return eNoDigitizer;
	if (!d->d2d)
		return eNoDeviceToDevicePromptCallback;
	if (!d->d2p)
		return eNoDeviceToPortPromptCallback;

	/* Reference: signal generator straight to digitizer through the reference cable. */
	d->d2d(d->d2dUd, dtSigGen, dtDigitizer);
	if (readyToMeasure(d))
		return eCalibrationAbortedOnRequest;
	for (int m = 0; m < NMOD; m++)
		for (int dir = Uplink; dir <= Downlink; dir++)
			for (int i = 0; i < d->groups[m][dir].nPts; i++) {
				point_t *pt = &d->groups[m][dir].pts[i];
				pt->reference = value(&d->reference, pt->frequency);
				memset(pt->has, 0, sizeof pt->has);
			}

	/* Uplink: DUT port -> RF Out (sig gen on the DUT port); downlink: RF In -> DUT port (digitizer on it). */
	for (int dir = Uplink; dir <= Downlink; dir++) {
		int any = 0;
		for (int p = 0; p < d->nDut; p++)
			any |= portUsed(d, dir, p);
		if (!any)
			continue;
		if (dir == Downlink)
			d->d2p(d->d2pUd, dtSigGen, ptGeneratorPort, 0);
		else
			d->d2p(d->d2pUd, dtDigitizer, ptDigitizerPort, 0);
		for (int p = 0; p < d->nDut; p++) {
			if (!portUsed(d, dir, p))
				continue;
			d->d2p(d->d2pUd, dir == Downlink ? dtDigitizer : dtSigGen, ptDutPort, (unsigned short)p);
			if (readyToMeasure(d))
				return eCalibrationAbortedOnRequest;
			for (int m = 0; m < NMOD; m++) {
				group_t *g = &d->groups[m][dir];
				if (p >= g->nPorts || !g->enabled[p])
					continue;
				for (int i = 0; i < g->nPts; i++) {
					point_t *pt = &g->pts[i];
					double f = pt->frequency;
					pt->uncal[p] = value(&d->uncal[p], f);
					pt->loss[p] = value(&d->cal[p], f) + pt->uncal[p] + value(dir == Downlink ? &d->rfIn : &d->rfOut, f);
					pt->has[p] = 1;
				}
			}
		}
	}
	for (int m = 0; m < NMOD; m++)
		for (int dir = Uplink; dir <= Downlink; dir++)
			for (int i = 0; i < d->groups[m][dir].nPts; i++) {
				point_t *pt = &d->groups[m][dir].pts[i];
				pt->offset = value(dir == Downlink ? &d->sigGenOffset : &d->digitizerOffset, pt->frequency);
				pt->measured = 1;
			}
	return 0;
}

/* Replaces (or, as an offset, adds to) the uncalibrated DUT port losses held in the loaded data. */
int afPtDccCal_Calibration_UpdateUncalibratedDutPortLosses(void *h, int applyAsOffset)
{
	dcc_t *d = h;
	if (!d)
		return eInvalidHandle;
	int updated = 0;
	for (int m = 0; m < NMOD; m++)
		for (int dir = Uplink; dir <= Downlink; dir++)
			for (int i = 0; i < d->groups[m][dir].nPts; i++) {
				point_t *pt = &d->groups[m][dir].pts[i];
				for (int p = 0; p < d->nDut; p++) {
					if (!pt->has[p])
						continue;
					double u = value(&d->uncal[p], pt->frequency);
					double newUncal = applyAsOffset ? pt->uncal[p] + u : u;
					pt->loss[p] += newUncal - pt->uncal[p];
					pt->uncal[p] = newUncal;
					updated++;
				}
			}
	return updated ? 0 : eNoCalDataForPort;
}

static int updateOffsets(dcc_t *d, int dir, const source_t *s, int applyAsOffset)
{
	if (!d)
		return eInvalidHandle;
	int updated = 0;
	for (int m = 0; m < NMOD; m++)
		for (int i = 0; i < d->groups[m][dir].nPts; i++) {
			point_t *pt = &d->groups[m][dir].pts[i];
			if (!pt->measured)
				continue;
			double v = value(s, pt->frequency);
			pt->offset = applyAsOffset ? pt->offset + v : v;
			updated++;
		}
	return updated ? 0 : eNoCalDataForDirection;
}

int afPtDccCal_Calibration_UpdateUncalibratedSigGenSystemOffsets(void *h, int applyAsOffset)
{
	return updateOffsets(h, Downlink, h ? &((dcc_t *)h)->sigGenOffset : NULL, applyAsOffset);
}

int afPtDccCal_Calibration_UpdateUncalibratedDigitizerSystemOffsets(void *h, int applyAsOffset)
{
	return updateOffsets(h, Uplink, h ? &((dcc_t *)h)->digitizerOffset : NULL, applyAsOffset);
}

static int save(dcc_t *d, const char *file)
{
	FILE *f = fopen(file, "w");
	if (!f)
		return eCannotWriteFile;
	fprintf(f, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<DccCalibration>\n");
	for (int m = 0; m < NMOD; m++)
		for (int dir = Uplink; dir <= Downlink; dir++) {
			group_t *g = &d->groups[m][dir];
			if (!g->nPts)
				continue;
			fprintf(f, "  <CalPoints modulation=\"%s\" direction=\"%s\" enabledPorts=\"", modNames[m], dirNames[dir]);
			for (int p = 0; p < g->nPorts; p++)
				fprintf(f, "%s%d", p ? "," : "", g->enabled[p] ? 1 : 0);
			fprintf(f, "\">\n");
			for (int i = 0; i < g->nPts; i++) {
				point_t *pt = &g->pts[i];
				if (!pt->measured) {
					fprintf(f, "    <Point frequency=\"%.15g\"/>\n", pt->frequency);
					continue;
				}
				fprintf(f, "    <Point frequency=\"%.15g\" reference=\"%.15g\" offset=\"%.15g\">\n", pt->frequency, pt->reference, pt->offset);
				for (int p = 0; p < d->nDut; p++)
					if (pt->has[p])
						fprintf(f, "      <Port index=\"%d\" loss=\"%.15g\" uncalibratedLoss=\"%.15g\"/>\n", p, pt->loss[p], pt->uncal[p]);
				fprintf(f, "    </Point>\n");
			}
			fprintf(f, "  </CalPoints>\n");
		}
	fprintf(f, "</DccCalibration>\n");
	int failed = ferror(f);
	return fclose(f) || failed ? eCannotWriteFile : 0;
}

int afPtDccCal_Calibration_SaveData(void *h, const char *file)
{
	if (!h)
		return eInvalidHandle;
	if (!file || !*file)
		return eCannotWriteFile;
	return inCLocale(save, h, file);
}
