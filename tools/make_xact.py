#!/usr/bin/env python3
"""Writes the placeholder XACT audio that Game1 opens from Content/Audio: two settings files
(.xgs), six wave banks (.xwb) and four sound banks (.xsb), in the layout MonoGame's readers
(AudioEngine, WaveBank, SoundBank) take. Each wave bank holds one short silent 16-bit PCM wave;
every cue is a simple sound that plays it.

Cue names come from the code and the story chapters, so re-run this after either changes:
  SFXSoundBank   every name queued into playSimpleSFX or asked of soundBank.GetCue
  MusicSoundBank every music name set into newMusic or asked of soundBankMusic.GetCue
  VoiceSoundBank "Blank", the voice names in the code, and <chapter><sceneId> of every
                 BasicContinue/BasicDialogue scene in Content/Story (names starting "Ky"
                 go to VoiceBankD, as Game1 plays them from there)
Run: python3 tools/make_xact.py
"""
import glob
import os
import re
import struct
import xml.etree.ElementTree as ET

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
OUT = os.path.join(ROOT, "Content", "Audio")
CATEGORIES = ["Global", "Default", "Music"]
RATE = 22050
SILENCE = b"\x00\x00" * (RATE // 10)  # 0.1 s, mono, 16 bit


def code_names(*patterns):
    text = "".join(open(f).read() for f in glob.glob(os.path.join(ROOT, "src", "**", "*.cs"), recursive=True))
    return {name for p in patterns for name in re.findall(p + r'\s*"([^"]+)"', text)}


def story_voice_names():
    names = set()
    for path in glob.glob(os.path.join(ROOT, "Content", "Story", "*.xml")):
        chapter = os.path.splitext(os.path.basename(path))[0]
        for scene in ET.parse(path).getroot().iter("StoryData"):
            if scene.findtext("sceneType") in ("BasicContinue", "BasicDialogue"):
                names.add(chapter + (scene.findtext("sceneId") or "0").strip())
    return names


def settings():
    # Header (77 bytes), categories (10 bytes each), category names; no variables, RPCs or DSP.
    cats = b"".join(struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0, 0xB4, 3 if c == "Music" else 2)
                    for c in CATEGORIES)
    names = b"".join(c.encode() + b"\0" for c in CATEGORIES)
    cats_at = 77
    names_at = cats_at + len(cats)
    end = names_at + len(names)
    head = b"XGSF" + struct.pack("<HHHIIB", 46, 42, 0, 0, 0, 3)
    head += struct.pack("<7H", len(CATEGORIES), 0, 0x16, 0x16, 0, 0, 0)
    head += struct.pack("<11I", cats_at, end, 0, 0, 0, 0, names_at, end, 0, 0, 0)
    return head + cats + names


def wave_bank(name):
    # Header with five segments: bank data, entry metadata, seek tables, entry names, wave data.
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)  # PCM, mono, rate, block align 2, 16 bit
    bank = struct.pack("<II64sIIIIQ", 0, 1, name.encode(), 24, 64, 4, 0, 0)
    meta = struct.pack("<IIIIII", (len(SILENCE) // 2) << 4, fmt, 0, len(SILENCE), 0, 0)
    bank_at = 52
    meta_at = bank_at + len(bank)
    data_at = meta_at + len(meta)
    head = b"WBND" + struct.pack("<II", 46, 44)
    head += struct.pack("<10I", bank_at, len(bank), meta_at, len(meta), 0, 0, 0, 0, data_at, len(SILENCE))
    return head + bank + meta + SILENCE


def sound_bank(wave_bank_name, cues, category):
    # Header (74 bytes), wave bank name, cue names, simple cues (flags, sound offset), one sound.
    cues = sorted(cues)
    names = b"".join(c.encode() + b"\0" for c in cues)
    banks_at = 74
    names_at = banks_at + 64
    cues_at = names_at + len(names)
    sound_at = cues_at + 5 * len(cues)
    head = b"SDBK" + struct.pack("<HHHIIB", 46, 43, 0, 0, 0, 1)
    head += struct.pack("<HHHHBHHH", len(cues), 0, 0xFFFF, len(cues), 1, 1, len(names), 0)
    head += struct.pack("<10I", cues_at, 0, names_at, 0, 0, 0, banks_at, 0, 0, sound_at)
    body = struct.pack("<64s", wave_bank_name.encode()) + names
    body += b"".join(struct.pack("<BI", 0, sound_at) for _ in cues)
    # Simple sound: flags, category, volume (0 dB), pitch, priority, filter, track 0, wave bank 0.
    body += struct.pack("<BHBhBHHB", 0, category, 0xB4, 0, 0, 0, 0, 0)
    return head + body


def main():
    sfx = code_names(r"playSimpleSFX\.Add\(", r"soundBank\.GetCue\(", r"defaultWalkSound\s*=")
    music = code_names(r"newMusic\s*=", r"soundBankMusic\.GetCue\(", r"engineSoundMusic\.Name\s*==",
                       r"currentMusic\s*=", r"musicPlayingOnSave\s*=")
    voices = code_names(r"playVoiceList\.Add\(", r"voiceOver\s*=", r"investigateVoice\s*=", r"voiceName\s*=")
    voices = (voices | story_voice_names()) - {"SHOOTSpecial"}
    kyler = {v for v in voices if v.startswith("Ky")} | {"Blank"}
    voices = (voices - kyler) | {"Blank"}
    files = {
        "ScareCrowAudioSFX.xgs": settings(),
        "BureauVoiceOnly.xgs": settings(),
        "SFXSoundBank.xsb": sound_bank("SFXWaveBank", sfx, 1),
        "MusicSoundBank.xsb": sound_bank("MusicWaveBank", music, 2),
        "VoiceSoundBank.xsb": sound_bank("VoiceWaveBank", voices, 1),
        "VoiceBankD.xsb": sound_bank("VoiceWaveBankD", kyler, 1),
    }
    for bank in ("SFXWaveBank", "MusicWaveBank", "VoiceWaveBank", "VoiceWaveBankB", "VoiceWaveBankC",
                 "VoiceWaveBankD"):
        files[bank + ".xwb"] = wave_bank(bank)
    os.makedirs(OUT, exist_ok=True)
    for name, data in files.items():
        with open(os.path.join(OUT, name), "wb") as f:
            f.write(data)
    print("SFX %d, music %d, voice %d, Kyler voice %d cues" % (len(sfx), len(music), len(voices), len(kyler)))


if __name__ == "__main__":
    main()
