XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe

build: out/libwintab32.so
	dotnet build src -o out

out/libwintab32.so: stubs/wintab32.c
	mkdir -p out
	gcc -shared -fPIC -o out/libwintab32.so stubs/wintab32.c

run: build
	touch pen.txt
	WINTAB_PACKETS=pen.txt mono out/TabletDemo.exe

test: out/libwintab32.so
	dotnet build tests -o out
	xvfb-run -a mono $(XUNIT) out/TabletDemo.Tests.dll -noshadow

.PHONY: build run test
