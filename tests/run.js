// Serves the published test app on 127.0.0.1, opens it in Chromium and echoes the page's console;
// exits non-zero on a failed test, a page error or a time-out.
const http = require('http'), fs = require('fs'), path = require('path');
const { chromium } = require('playwright-core');

const root = path.resolve(process.argv[2]);
const types = { '.html': 'text/html', '.js': 'text/javascript', '.json': 'application/json', '.wasm': 'application/wasm', '.png': 'image/png' };
const server = http.createServer((req, res) => {
  let file = path.join(root, new URL(req.url, 'http://127.0.0.1').pathname);
  if (file.endsWith('/')) file += 'index.html';
  fs.readFile(file, (err, data) => {
    res.writeHead(err ? 404 : 200, { 'Content-Type': types[path.extname(file)] || 'application/octet-stream' });
    res.end(data);
  });
});

server.listen(0, '127.0.0.1', async () => {
  const browser = await chromium.launch({ executablePath: '/usr/bin/chromium',
    args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update', '--disable-sync'] });
  const finish = code => browser.close().then(() => { server.close(); process.exit(code); });
  const page = await browser.newPage();
  setTimeout(() => { console.log('time-out'); finish(1); }, 120000);
  page.on('pageerror', e => { console.log('page error: ' + e.message); finish(1); });
  page.on('console', m => {
    console.log(m.text());
    const counts = /^(\d+) passed, (\d+) failed$/.exec(m.text());
    if (counts) finish(counts[2] === '0' && counts[1] !== '0' ? 0 : 1);
  });
  await page.goto(`http://127.0.0.1:${server.address().port}/?a=1&b=x%20y`);
});
