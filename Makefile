# Builds the native stand-ins (stubs/*.c -> bin/lib*.so) and every project of the solution into bin/,
# then runs all tests through Mono under Xvfb.
CC ?= gcc
CFLAGS ?= -O2 -Wall -fPIC -shared
STUBS := $(patsubst stubs/%.c,bin/lib%.so,$(wildcard stubs/*.c))

.PHONY: all build native test
all: build

bin/lib%.so: stubs/%.c
	@mkdir -p bin
	$(CC) $(CFLAGS) -o $@ $< $(LDLIBS)

native: $(STUBS)

build: native
	dotnet build Fenmenia.PXI.Maestro.slnx

test: build
	MONO_IOMAP=all xvfb-run -a dotnet test tests/tests.csproj --no-build
