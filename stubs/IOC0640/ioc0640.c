/*
 * Stand-in for the LeadShine IOC0640 IO card's native library (IOC0640.dll), for machines
 * without the card: one card whose input and output bits are held in memory.
 * Only the calls LeadShineIOCardController makes. Bits are numbered from 1; port word n holds
 * bits 32n+1 .. 32n+32, the lowest bit first. Every bit idles high (1), as open inputs read.
 */
#include <stdint.h>
#include <string.h>

#define WORDS 4

static uint32_t in_words[WORDS];
static uint32_t out_words[WORDS];
static int opened;

static int bit_ok(uint16_t cardno, uint16_t bitno)
{
    return opened && cardno == 0 && bitno >= 1 && bitno <= WORDS * 32;
}

int ioc_board_init(void)
{
    memset(in_words, 0xFF, sizeof in_words);
    memset(out_words, 0xFF, sizeof out_words);
    opened = 1;
    return 1;
}

int ioc_board_close(void)
{
    opened = 0;
    return 0;
}

static int read_bit(const uint32_t *words, uint16_t cardno, uint16_t bitno)
{
    if (!bit_ok(cardno, bitno)) return -1;
    return (words[(bitno - 1) / 32] >> ((bitno - 1) % 32)) & 1;
}

int ioc_read_inbit(uint16_t cardno, uint16_t bitno) { return read_bit(in_words, cardno, bitno); }

int ioc_read_outbit(uint16_t cardno, uint16_t bitno) { return read_bit(out_words, cardno, bitno); }

uint32_t ioc_read_inport(uint16_t cardno, uint16_t portno)
{
    return opened && cardno == 0 && portno < WORDS ? in_words[portno] : 0;
}

uint32_t ioc_read_outport(uint16_t cardno, uint16_t portno)
{
    return opened && cardno == 0 && portno < WORDS ? out_words[portno] : 0;
}

uint32_t ioc_write_outbit(uint16_t cardno, uint16_t bitno, int on_off)
{
    if (!bit_ok(cardno, bitno)) return 1;
    uint32_t mask = 1u << ((bitno - 1) % 32);
    if (on_off) out_words[(bitno - 1) / 32] |= mask;
    else out_words[(bitno - 1) / 32] &= ~mask;
    return 0;
}

uint32_t ioc_write_outport(uint16_t cardno, uint16_t portno, uint32_t port_value)
{
    if (!opened || cardno != 0 || portno >= WORDS) return 1;
    out_words[portno] = port_value;
    return 0;
}
