#!/usr/bin/env python3
"""Writes the placeholder sprite sheets: Content/Images/<sheet>.png, one flat colour at a quarter
opacity (so stacked layers stay visible), and Content/SpriteSheetData/<sheet>.xml, the rectangles
Game1.loadRectangleXML reads.

Every sprite the code asks for is listed below as "name width height [first-last frame]".
All rectangles start at 0,0 (the sheet is one colour, so they may overlap); the sheet is as big
as its biggest sprite. Frame N of an animation is written as "<name>_<N, 5 digits>.png".
The XML holds no comments: loadRectangleXML casts every node to XElement.
Run: python3 tools/make_sprites.py
"""
import os
import struct
import zlib

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))

SHEETS = {
    # sheet: (RGBA colour, sprites)
    "xboxUI": ((70, 110, 190, 64), """
        PressStart 240 32
        EraseText 300 110
        EraseTextNoButton 120 40
        EraseTextYesButton 120 40
        Purchase 250 40
        PurchaseSelected 256 44
        NewGame 250 40
        NewGameSelected 256 44
        Credits 250 40
        CreditsSelected 256 44
        Resume 250 40
        ResumeSelected 256 44
        SupportAddress 340 30
        MainMenuSelectButton 120 40
        Pointer 32 32
        Particles 640 720
        PointForward 64 64 0-10
        PointLeft 64 64 0-10
        PointRight 64 64 0-10
        PointDown 64 64 0-10
        MagGlass 64 64
        UIExit 64 64
        MagGlassEmpty 40 40
        MagGlassFound 40 40
        Bonus 40 40
        BonusFound 40 40
        InterviewSelectionBG 640 360
        MooreMotorcycle 640 360
        HollyHouse 640 360
        InterviewSelectSelect 160 50
        InterviewSelectBack 160 50
        BoxCheck 40 40
        BoxEmpty 40 40
        BoxComplete 40 40
        BoxRed 40 40
        InterviewSelectBar 800 60
    """),
    "shootingRange": ((150, 120, 80, 64), """
        KendallGun 300 200
        TargetPopUp 130 300 0-4
        MuzzleFlare 128 128
        Target 64 64
        Hits 120 40
        Head-shots 160 40
        1 40 40
        2 40 40
        3 40 40
        4 40 40
        4+ 40 40
        SparkGunShot 80 80 0-6
        BulletHole 16 16
    """),
    "hotelBarrel": ((120, 90, 60, 64), """
        KendallGunBarrel 600 400
        WireShot1 80 80
        WireShot2 80 80
        WireShot3 80 80
    """),
    "drivingXbox": ((60, 140, 90, 64), """
        Map1 1280 720
        Map2 1280 720
        MapSelectCircle 34 34
        MapArrowOff 48 48
        MapArrowOn 48 48
        MapClockIcon 200 60
        Player 32 32
        Location 30 30
        MapFBI 60 60
        MapHolly 60 60
        MapJail 60 60
        MapMoore 60 60
        MapKendall 60 60
        MapWarehouse 60 60
        MapClinic 60 60
        DriveA 1280 720
        DriveB 1280 720
        DriveC 1280 720
    """),
    "PDAMacKayXBox": ((90, 90, 110, 64), """
        BGKyler 512 360
        BG 512 360
        Frame 1280 720
        Kyler 256 320
        Moore 256 320
        William 256 320
        Holly 256 320
        MacKay 128 160
        StopWorking 200 60
        Evidence 200 60
        EvidenceNew 200 60
        Travel 200 60
        PointerCM 64 64
    """),
    "EvidenceBothXbox": ((110, 100, 70, 64), """
        EvidenceScreen 1024 720
        EvidenceScreen2 1024 720
        Unlock 300 60
        UnlockOld 300 60
        Locked 80 80
        LockedCleared 80 80
        ArrowLeft 100 100
        ArrowRight 100 100
        Exit 120 60
        PlayboyKyler 400 300
        KylerPhoto 400 300
        Insurance 400 300
        MooreWarehouse 400 300
        FireStart 400 300
        LadderWindow 400 300
        Williams 400 300
    """),
    "caseMangagerAnimated": ((80, 160, 160, 64), """
        A1ButtonOn 200 200 0-29
        A1ButtonOnSearch 200 200 25-29
        A1ButtonOnInterview 200 200 25-29
        SaveDisk 128 128 0-55
    """),
    "pScanXbox": ((60, 150, 130, 64), """
        ScanBG 349 262
        TabKyler 300 50
        TabMoore 300 50
        TabWilliams 300 50
        TabHolly 300 50
        ScanFG 1280 720
        scanCircles 780 480
        scanRightTrigger 180 60
        ScanNext 200 60
        TimerLine 301 8
        TimerTextPlate 320 40
        scanGuage 128 128
        FasterCPU 200 60
        ScanCircle 512 512
        ScanCircleProcessing 512 512
        QuickComplete 225 225
        QuickSearch 225 225
        FullComplete 225 225
        FullSearch 225 225
        CancelSearch 225 225
        QuickSelected 225 225
        FullSelected 225 225
        ScanLineA 180 120
        ScanLineB 200 30
        CenterStartButton 134 120 0-9
    """),
    "ToDoApp": ((100, 130, 100, 64), """
        Black 1280 720
        ToDoFG 1280 720
        ToDoBG 886 432
        TODOText 200 40
        FrameSelected 800 84 0-15
        FrameA 800 84
        CarsonA 60 60
        HannahA 60 60
        ArrowDown 60 30
        BackButton 120 50
        AssignCarson 120 50
        AssignHannah 120 50
        AssignBoth 120 50
        Select 160 50
        ClinicRabies 120 84
        JoeInterviewA 120 84
        TeddyA 120 84
        ZangInterviewA 120 84
        LibraryA 120 84
        CityHallA 120 84
        HistoricSocietyA 120 84
        BackgroundCheckZang 120 84
        CrossExamineJoeA 120 84
        CrossExamineZang 120 84
        CrossExamineTeddyA 120 84
        CrossExamineDorothyA 120 84
        LibraryUnlockDoor 120 84
        GetKeyDorothy 120 84
        ConfrontDorothy 120 84
        ConfrontZang 120 84
    """),
}


def png(path, width, height, rgba):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    rows = (b"\x00" + bytes(rgba) * width) * height
    with open(path, "wb") as f:
        f.write(b"\x89PNG\r\n\x1a\n")
        f.write(chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 6, 0, 0, 0)))
        f.write(chunk(b"IDAT", zlib.compress(rows, 9)))
        f.write(chunk(b"IEND", b""))


def main():
    os.makedirs(os.path.join(ROOT, "Content", "Images"), exist_ok=True)
    os.makedirs(os.path.join(ROOT, "Content", "SpriteSheetData"), exist_ok=True)
    seen = set()
    for sheet, (colour, text) in SHEETS.items():
        sprites = [line.split() for line in text.strip().splitlines()]
        width = max(int(s[1]) for s in sprites)
        height = max(int(s[2]) for s in sprites)
        lines = ['<TextureAtlas imagePath="%s.png" width="%d" height="%d">' % (sheet, width, height)]
        for s in sprites:
            name, w, h = s[0], int(s[1]), int(s[2])
            assert name not in seen, "sprite names must be unique across sheets: " + name
            seen.add(name)
            if len(s) == 3:
                names = [name]
            else:
                first, last = map(int, s[3].split("-"))
                names = ["%s_%05d" % (name, n) for n in range(first, last + 1)]
            for n in names:
                lines.append('<sprite n="%s.png" x="0" y="0" w="%d" h="%d"/>' % (n, w, h))
        lines.append("</TextureAtlas>")
        with open(os.path.join(ROOT, "Content", "SpriteSheetData", sheet + ".xml"), "w") as f:
            f.write("\n".join(lines) + "\n")
        png(os.path.join(ROOT, "Content", "Images", sheet + ".png"), width, height, colour)


if __name__ == "__main__":
    main()
