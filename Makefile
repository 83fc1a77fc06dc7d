build:
	dotnet build src -o out
	gcc -shared -fPIC -o out/libwintab32.so stubs/wintab32.c

run: build
	touch pen.txt
	WINTAB_PACKETS=pen.txt mono out/TabletDemo.exe

.PHONY: build run
