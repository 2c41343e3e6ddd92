# Builds R with Debian's aapt from GarreRia.Droid's resources and manifest, staged as Xamarin.Android stages
# them, with the ids of Resource.Designer.cs pinned by a public.xml; prints where R.java and the designer disagree.
import os, re, shutil, subprocess, sys, tempfile

FRAMEWORK = sys.argv[1]
APP = 'GarreRia.Droid'
LIBRARIES = ['stubs/MvvmCross.Droid/Resources']
FILE_TYPES = {'layout', 'drawable', 'mipmap', 'anim', 'raw'}
REF = re.compile(r'@(layout|drawable|mipmap|anim|raw)/(\w+)')

designer, cls = {}, None
for line in open(APP + '/src/Resource.Designer.cs'):
    m = re.search(r'partial class (\w+)', line)
    if m and m.group(1) != 'Resource':
        cls = {'Animation': 'anim', 'Attribute': 'attr', 'Boolean': 'bool', 'Dimension': 'dimen'}.get(m.group(1), m.group(1).lower())
    m = re.search(r'const int (\w+) = (\d+);', line)
    if m:
        designer[cls, m.group(1)] = int(m.group(2))

tmp = tempfile.mkdtemp()
try:
    # Xamarin.Android hands aapt lower-cased file names, .axml as .xml, and lower-cases the references to them.
    stems, dotted = {}, {}
    for folder in sorted(os.listdir(APP + '/Resources')):
        os.makedirs(os.path.join(tmp, 'res', folder))
        for name in sorted(os.listdir(os.path.join(APP, 'Resources', folder))):
            stem, ext = os.path.splitext(name)
            stems[folder.split('-')[0], stem.lower()] = stem
            dst = os.path.join(tmp, 'res', folder, stem.lower() + ('.xml' if ext == '.axml' else ext))
            if ext in ('.xml', '.axml'):
                text = open(os.path.join(APP, 'Resources', folder, name), encoding='utf-8').read()
                if folder.startswith('values'):
                    dotted.update((n.replace('.', '_'), n) for n in re.findall(r'\sname="([\w.]+)"', text))
                open(dst, 'w', encoding='utf-8').write(REF.sub(lambda m: m.group(0).lower(), text))
            else:
                shutil.copy(os.path.join(APP, 'Resources', folder, name), dst)
    def aapt(pinned):
        """Runs aapt with the given designer constants pinned; returns R.java's constants, named as the designer names them."""
        with open(os.path.join(tmp, 'res', 'values', 'public.xml'), 'w') as f:
            f.write('<resources>\n')
            for (kind, name), value in sorted(pinned.items()):
                name = name.lower() if kind in FILE_TYPES else dotted.get(name, name)
                if kind == 'id':  # an id that only a layout gives (@+id) is not defined yet when aapt reads public.xml
                    f.write('<item type="id" name="%s"/>\n' % name)
                f.write('<public type="%s" name="%s" id="0x%08x"/>\n' % (kind, name, value))
            f.write('</resources>\n')
        shutil.rmtree(os.path.join(tmp, 'gen'), ignore_errors=True)
        os.makedirs(os.path.join(tmp, 'gen'))
        command = ['aapt', 'package', '-f', '-m', '--auto-add-overlay', '-J', os.path.join(tmp, 'gen'),
                   '-M', APP + '/Properties/AndroidManifest.xml', '-S', os.path.join(tmp, 'res')]
        for library in LIBRARIES:
            command += ['-S', library]
        run = subprocess.run(command + ['-I', FRAMEWORK], capture_output=True, text=True)
        if run.returncode != 0:
            sys.exit('aapt-check: aapt failed:\n' + run.stdout + run.stderr)
        generated = {}
        for root, _, files in os.walk(os.path.join(tmp, 'gen')):
            for name in files:
                for line in open(os.path.join(root, name)):
                    m = re.search(r'final class (\w+)', line)
                    if m:
                        kind = m.group(1)
                    m = re.search(r'final int (\w+)=0x([0-9a-f]+);', line)
                    # attr and styleable entries come from the library resources (MvvmCross' attributes); the
                    # designer has no Attr/Styleable class, so they are left out of the comparison.
                    if m and kind not in ('attr', 'styleable'):
                        name = stems.get((kind, m.group(1)), m.group(1)) if kind in FILE_TYPES else m.group(1)
                        generated[kind, name] = int(m.group(2), 16)
        return generated

    # First what the resources define, then R again with the designer's values pinned for those.
    defined = aapt({})
    generated = aapt({key: value for key, value in designer.items() if key in defined})
finally:
    shutil.rmtree(tmp)

faults = ['%s.%s: designer %d, aapt %s' % (k, n, v, generated.get((k, n), 'has no such resource'))
          for (k, n), v in sorted(designer.items()) if generated.get((k, n)) != v]
faults += ['%s.%s: aapt %d, not in the designer' % (k, n, v) for (k, n), v in sorted(generated.items()) if (k, n) not in designer]
# Numeric ids in the code keep their values: each must still be a constant's.
values = set(designer.values())
for root, _, files in os.walk(APP + '/src'):
    for name in files:
        if name.endswith('.cs') and name != 'Resource.Designer.cs':
            for number in re.findall(r'\b21[34]\d{7}\b', open(os.path.join(root, name), encoding='utf-8-sig', errors='replace').read()):
                if 0x7f000000 <= int(number) <= 0x7fffffff and int(number) not in values:
                    faults.append('%s names %s, which no constant holds' % (name, number))
print('\n'.join(faults) or 'aapt-check: R agrees with Resource.Designer.cs (%d constants)' % len(designer))
sys.exit(1 if faults else 0)
