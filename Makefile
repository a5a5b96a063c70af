export LD_LIBRARY_PATH := $(CURDIR)/stubs:$(LD_LIBRARY_PATH)

stubs/libwinspool.drv.so: stubs/winspool.c
	gcc -shared -fPIC -o $@ $<

test: stubs/libwinspool.drv.so
	xvfb-run -a dotnet test tests

run: stubs/libwinspool.drv.so
	dotnet build src
	mono src/bin/Debug/net48/ExamplesFrm.exe

.PHONY: test run
