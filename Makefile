# Builds the native stand-ins (stubs/*.c -> bin/lib*.so) and every project of the solution into bin/,
# then runs all tests through Mono under Xvfb, naming each as it passes; a test that hangs is stopped after 10 minutes.
CC ?= gcc
CFLAGS ?= -O2 -Wall -fPIC -shared
STUBS := $(patsubst stubs/%.c,bin/lib%.so,$(wildcard stubs/*.c))

.PHONY: all build native test
all: build

bin/lib%.so: stubs/%.c
	@mkdir -p bin
	$(CC) $(CFLAGS) -o $@ $< $(LDLIBS)

# Per-stub link flags.
bin/libafPtCore.so: CFLAGS += $(shell xml2-config --cflags)
bin/libafPtCore.so: LDLIBS = $(shell xml2-config --libs) -lpthread -lm -ldl
bin/libkernel32.so: LDLIBS = -ldl

# afPtQAlign.dll is the engine library under a second name.
bin/libafPtQAlign.so: bin/libafPtCore.so
	ln -sf libafPtCore.so $@

native: $(STUBS) bin/libafPtQAlign.so

build: native
	dotnet build Fenmenia.PXI.Maestro.slnx

test: build
	MONO_IOMAP=all xvfb-run -a dotnet test tests/tests.csproj --no-build --logger "console;verbosity=normal" \
		--blame-hang-timeout 10m --blame-hang-dump-type none
