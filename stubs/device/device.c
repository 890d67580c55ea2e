/* Stand-in for the lamp ballast (a device, not rebuilt): a Modbus RTU slave on a serial line that
 * answers functions 03 and 04 from a register file ("unit N", then "address value" lines).
 * It holds input registers 30001..30042 and holding registers 40001..40046, stays silent to other
 * unit addresses and to damaged frames, and answers exception 02 outside those ranges.
 * Usage: device TTY REGISTER-FILE */
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define INPUTS		42
#define HOLDINGS	46

static unsigned short inputs[INPUTS], holdings[HOLDINGS];

static unsigned crc16(const unsigned char *data, int length)
{
	unsigned crc = 0xFFFF;

	while (length-- > 0) {
		crc ^= *data++;
		for (int bit = 0; bit < 8; bit++)
			crc = (crc & 1) ? (crc >> 1) ^ 0xA001 : crc >> 1;
	}
	return crc;
}

static void send_frame(int fd, unsigned char *frame, int length)
{
	unsigned crc = crc16(frame, length);

	frame[length] = crc & 0xFF;
	frame[length + 1] = crc >> 8;
	write(fd, frame, length + 2);
}

static void answer(int fd, const unsigned char *request)
{
	unsigned char reply[5 + 2 * 125] = { request[0], request[1] };
	unsigned start = request[2] << 8 | request[3], count = request[4] << 8 | request[5];
	unsigned short *table = request[1] == 3 ? holdings : inputs;
	unsigned size = request[1] == 3 ? HOLDINGS : INPUTS;

	if (request[1] != 3 && request[1] != 4) {
		reply[1] |= 0x80, reply[2] = 1;
		send_frame(fd, reply, 3);
	} else if (count < 1 || count > 125) {
		reply[1] |= 0x80, reply[2] = 3;
		send_frame(fd, reply, 3);
	} else if (start + count > size) {
		reply[1] |= 0x80, reply[2] = 2;
		send_frame(fd, reply, 3);
	} else {
		reply[2] = count * 2;
		for (unsigned i = 0; i < count; i++) {
			reply[3 + 2 * i] = table[start + i] >> 8;
			reply[4 + 2 * i] = table[start + i] & 0xFF;
		}
		send_frame(fd, reply, 3 + count * 2);
	}
}

int main(int argc, char **argv)
{
	unsigned char frame[8];
	int unit = 1, length = 0, fd;
	unsigned address, value;
	FILE *file;

	if (argc != 3 || !(file = fopen(argv[2], "r")) || fscanf(file, " unit %d", &unit) != 1) {
		fprintf(stderr, "usage: device TTY REGISTER-FILE (first line: unit N)\n");
		return 2;
	}
	while (fscanf(file, "%u %u", &address, &value) == 2) {
		if (address >= 30001 && address < 30001 + INPUTS)
			inputs[address - 30001] = value;
		else if (address >= 40001 && address < 40001 + HOLDINGS)
			holdings[address - 40001] = value;
	}
	fclose(file);

	if ((fd = open(argv[1], O_RDWR | O_NOCTTY)) < 0) {
		perror(argv[1]);
		return 2;
	}

	for (;;) {
		struct pollfd wait = { fd, POLLIN, 0 };

		/* A pause in the byte stream ends a frame: what was gathered is dropped. */
		if (poll(&wait, 1, 20) <= 0) {
			length = 0;
			continue;
		}
		if (read(fd, frame + length, 1) != 1)
			return 1;
		if (++length < 8)
			continue;
		if (crc16(frame, 8) == 0 && frame[0] == unit)
			answer(fd, frame);
		if (crc16(frame, 8) == 0)
			length = 0;
		else
			memmove(frame, frame + 1, --length);
	}
}
