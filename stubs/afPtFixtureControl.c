/*
 * Stand-in for a fixture control library (a DUT handler that loads DUTs and reports them ready), a
 * device library that cannot be had here. Configured as afPtFixtureControl.dll (loaded as
 * libafPtFixtureControl.so).
 *
 * Resource string (optional, ';'-separated): "Duts=<i>,<j>,..." the DUT indexes loaded in the fixture
 * (default 0 .. dutCount-1) and "ReloadMs=<n>" the time the fixture takes to load a DUT (default 500).
 * Once the ready callback is installed, each loaded DUT is reported ready after the load time;
 * StartExecution closes the fixture on a DUT (its pending report is dropped) and EndExecution
 * unloads it, so the next DUT in that place is reported ready after the load time. Reports come
 * from the fixture's own thread; Destroy stops it.
 */
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_DUTS 256

enum { eFailAllocMem = -99997, eFailToCreateFixtureControlInstance = -99995,
	eInvalidResourceString = -99992, eInvalidFixtureControlInstance = -99991 };

typedef void (*ready_cb)(unsigned dutIndex);

typedef struct {
	pthread_mutex_t lock;
	pthread_cond_t wake;
	pthread_t thread;
	int stop;
	ready_cb ready;
	unsigned reloadMs, nLoaded, loaded[MAX_DUTS];
	int nPending;
	struct { unsigned dut; struct timespec due; } pending[MAX_DUTS];
} fixture_t;

static int before(const struct timespec *a, const struct timespec *b)
{
	return a->tv_sec < b->tv_sec || (a->tv_sec == b->tv_sec && a->tv_nsec < b->tv_nsec);
}

static void dropPending(fixture_t *f, unsigned dut)
{
	for (int i = 0; i < f->nPending; i++)
		if (f->pending[i].dut == dut)
			f->pending[i--] = f->pending[--f->nPending];
}

/* Schedules a ready report for dut after the load time; the caller holds the lock. */
static void schedule(fixture_t *f, unsigned dut)
{
	dropPending(f, dut);
	if (f->nPending >= MAX_DUTS)
		return;
	struct timespec *due = &f->pending[f->nPending].due;
	clock_gettime(CLOCK_REALTIME, due);
	due->tv_sec += f->reloadMs / 1000;
	due->tv_nsec += (long)(f->reloadMs % 1000) * 1000000;
	if (due->tv_nsec >= 1000000000)
		due->tv_sec++, due->tv_nsec -= 1000000000;
	f->pending[f->nPending++].dut = dut;
	pthread_cond_signal(&f->wake);
}

static void *fixtureThread(void *arg)
{
	fixture_t *f = arg;
	pthread_mutex_lock(&f->lock);
	while (!f->stop) {
		if (!f->ready || !f->nPending) {
			pthread_cond_wait(&f->wake, &f->lock);
			continue;
		}
		int next = 0;
		for (int i = 1; i < f->nPending; i++)
			if (before(&f->pending[i].due, &f->pending[next].due))
				next = i;
		struct timespec due = f->pending[next].due;
		if (pthread_cond_timedwait(&f->wake, &f->lock, &due) != ETIMEDOUT)
			continue;
		unsigned dut = f->pending[next].dut;
		f->pending[next] = f->pending[--f->nPending];
		ready_cb ready = f->ready;
		pthread_mutex_unlock(&f->lock);
		ready(dut);
		pthread_mutex_lock(&f->lock);
	}
	pthread_mutex_unlock(&f->lock);
	return NULL;
}

static int parse(fixture_t *f, const char *rs, unsigned dutCount)
{
	f->reloadMs = 500;
	for (unsigned i = 0; i < dutCount && i < MAX_DUTS; i++)
		f->loaded[f->nLoaded++] = i;
	while (rs && *rs) {
		char *end;
		if (!strncmp(rs, "Duts=", 5)) {
			f->nLoaded = 0;
			rs += 4;
			do {
				unsigned long dut = strtoul(rs + 1, &end, 10);
				if (end == rs + 1 || f->nLoaded >= MAX_DUTS)
					return eInvalidResourceString;
				f->loaded[f->nLoaded++] = (unsigned)dut;
				rs = end;
			} while (*rs == ',');
		} else if (!strncmp(rs, "ReloadMs=", 9)) {
			f->reloadMs = (unsigned)strtoul(rs + 9, &end, 10);
			if (end == rs + 9)
				return eInvalidResourceString;
			rs = end;
		} else {
			return eInvalidResourceString;
		}
		if (*rs == ';')
			rs++;
		else if (*rs)
			return eInvalidResourceString;
	}
	return 0;
}

int afPtFixtureControl_Create(const char *rs, unsigned dutCount, void **h)
{
	fixture_t *f = calloc(1, sizeof *f);
	if (!f)
		return eFailAllocMem;
	int status = parse(f, rs, dutCount);
	if (status == 0) {
		pthread_mutex_init(&f->lock, NULL);
		pthread_cond_init(&f->wake, NULL);
		if (pthread_create(&f->thread, NULL, fixtureThread, f) == 0) {
			*h = f;
			return 0;
		}
		status = eFailToCreateFixtureControlInstance;
	}
	free(f);
	return status;
}

int afPtFixtureControl_Destroy(void *h)
{
	fixture_t *f = h;
	if (!f)
		return eInvalidFixtureControlInstance;
	pthread_mutex_lock(&f->lock);
	f->stop = 1;
	pthread_cond_signal(&f->wake);
	pthread_mutex_unlock(&f->lock);
	pthread_join(f->thread, NULL);
	pthread_mutex_destroy(&f->lock);
	pthread_cond_destroy(&f->wake);
	free(f);
	return 0;
}

int afPtFixtureControl_InstallReadyToStartCallback(void *h, ready_cb cb)
{
	fixture_t *f = h;
	if (!f)
		return eInvalidFixtureControlInstance;
	pthread_mutex_lock(&f->lock);
	f->ready = cb;
	for (unsigned i = 0; i < f->nLoaded; i++)
		schedule(f, f->loaded[i]);
	pthread_mutex_unlock(&f->lock);
	return 0;
}

int afPtFixtureControl_StartExecution(void *h, unsigned dutIndex, unsigned dutId)
{
	fixture_t *f = h;
	if (!f)
		return eInvalidFixtureControlInstance;
	pthread_mutex_lock(&f->lock);
	dropPending(f, dutIndex);
	pthread_mutex_unlock(&f->lock);
	return 0;
}

int afPtFixtureControl_EndExecution(void *h, unsigned dutIndex, unsigned dutId)
{
	fixture_t *f = h;
	if (!f)
		return eInvalidFixtureControlInstance;
	pthread_mutex_lock(&f->lock);
	schedule(f, dutIndex);
	pthread_mutex_unlock(&f->lock);
	return 0;
}
